-- The call-record database of seltetor: load with `mysql -u root < src/db/seltetor.sql`.
CREATE DATABASE IF NOT EXISTS seltetor CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'seltetor'@'localhost' IDENTIFIED BY 'seltetor';
CREATE USER IF NOT EXISTS 'seltetor'@'127.0.0.1' IDENTIFIED BY 'seltetor';
GRANT ALL PRIVILEGES ON seltetor.* TO 'seltetor'@'localhost';
GRANT ALL PRIVILEGES ON seltetor.* TO 'seltetor'@'127.0.0.1';
USE seltetor;
-- One row a saved recording: extension, number, start (seconds since 1970), URL, length, 1 out / 0 in.
CREATE TABLE IF NOT EXISTS callinfo (
  id INT AUTO_INCREMENT PRIMARY KEY,
  ext VARCHAR(32),
  calltel VARCHAR(32),
  calldt BIGINT,
  recordpath VARCHAR(512),
  calllong INT,
  callflag INT,
  center INT
);
-- Customers' numbers; guestlevel 9 is the blacklist.
CREATE TABLE IF NOT EXISTS guest (
  id INT AUTO_INCREMENT PRIMARY KEY,
  tel1 VARCHAR(32),
  tel2 VARCHAR(32),
  guestlevel INT
);
