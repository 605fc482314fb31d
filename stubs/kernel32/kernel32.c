/* Stand-in for the three Windows kernel32 calls that Program declares (CreateMutex,
 * GetLastError, ReleaseMutex), built as libkernel32.so beside seltetor.exe, where Mono finds it.
 * A named mutex is an exclusive lock on a file in the temp folder: while one process holds it,
 * a second CreateMutex of the same name sets the last error to 183 (ERROR_ALREADY_EXISTS), also
 * in errno, which Mono keeps for Marshal.GetLastWin32Error. */
#include <errno.h>
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/file.h>
#include <unistd.h>

static int last_error = 0;

void *CreateMutex(void *attributes, int initial_owner, const char *name)
{
    char path[512];
    const char *tmp = getenv("TMPDIR");
    int fd;
    snprintf(path, sizeof path, "%s/%s.lock", tmp && *tmp ? tmp : "/tmp", name ? name : "mutex");
    fd = open(path, O_RDWR | O_CREAT, 0666);
    last_error = 0;
    if (fd < 0)
        return NULL;
    if (flock(fd, LOCK_EX | LOCK_NB) != 0)
        last_error = 183;
    errno = last_error;
    return (void *)(long)(fd + 1);
}

int GetLastError(void)
{
    return last_error;
}

int ReleaseMutex(void *handle)
{
    long fd = (long)handle - 1;
    if (fd < 0)
        return 0;
    flock((int)fd, LOCK_UN);
    return 1;
}
