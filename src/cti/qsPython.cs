using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;

namespace seltetor.cti
{
    /// <summary>
    /// Runs a flow's Python text with Info = the channel and the functions of qsPyCtiFun.
    /// </summary>
    public class qsPython
    {
        private static ScriptEngine engine;
        private static readonly Dictionary<string, Delegate> functions = new Dictionary<string, Delegate>();
        private static readonly Dictionary<string, KeyValuePair<string, CompiledCode>> compiled = new Dictionary<string, KeyValuePair<string, CompiledCode>>();

        private static ScriptScope newScope(CHAll ch)
        {
            lock (compiled)
            {
                if (engine == null)
                {
                    engine = Python.CreateEngine();
                    foreach (MethodInfo m in typeof(qsPyCtiFun).GetMethods(BindingFlags.Public | BindingFlags.Static))
                    {
                        List<Type> types = m.GetParameters().Select(p => p.ParameterType).ToList();
                        types.Add(m.ReturnType);
                        functions[m.Name] = Delegate.CreateDelegate(Expression.GetDelegateType(types.ToArray()), m);
                    }
                }
            }
            ScriptScope scope = engine.CreateScope();
            foreach (KeyValuePair<string, Delegate> f in functions) scope.SetVariable(f.Key, f.Value);
            scope.SetVariable("Info", ch);
            return scope;
        }

        /// <summary>
        /// The compiled flow is kept per name while its ConfigIvrFile.code is set (Config.configCheck
        /// clears it) and its text is the same.
        /// </summary>
        public static void Execute(string name, string code, CHAll ch)
        {
            ScriptScope scope = newScope(ch);
            ConfigIvrFile cif = ConfigIvrFile.getivr(name);
            CompiledCode cc;
            lock (compiled)
            {
                KeyValuePair<string, CompiledCode> kept;
                if (compiled.TryGetValue(name, out kept) && kept.Key == code && (cif == null || cif.code.Length > 0))
                    cc = kept.Value;
                else
                {
                    cc = engine.CreateScriptSourceFromString(code).Compile();
                    compiled[name] = new KeyValuePair<string, CompiledCode>(code, cc);
                    if (cif != null) cif.code = Guid.NewGuid().ToString();
                }
            }
            cc.Execute(scope);
        }

        /// <summary>
        /// Compiles the flow afresh and runs it (an idle line runs it as a ring); returns what it
        /// printed with atprint, or the error's text.
        /// </summary>
        public static string ExecuteEX(string name, string code, CHAll ch)
        {
            if (ch.EventType < 0) ch.EventType = (int)EIvrEventType.拨号按键事件0;
            qsPyCtiFun.output = new System.Text.StringBuilder();
            try
            {
                ScriptScope scope = newScope(ch);
                engine.CreateScriptSourceFromString(code).Compile().Execute(scope);
                return qsPyCtiFun.output.ToString();
            }
            catch (Exception e)
            {
                return qsPyCtiFun.output.ToString() + engine.GetService<ExceptionOperations>().FormatException(e);
            }
            finally
            {
                qsPyCtiFun.output = null;
            }
        }
    }
}
