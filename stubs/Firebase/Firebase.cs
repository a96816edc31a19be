// Stand-in for Firebase (app and analytics): the dependencies are always available; each logged
// event is written to the log with its parameters ("Analytics: <name> k=v, ...") and kept in
// FirebaseAnalytics.LoggedEvents for the tests (cleared by EngineLoop.Reset).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public sealed class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string Name { get; }
        public object Value { get; }
        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }
        public override string ToString() => Name + "=" + System.Convert.ToString(Value, CultureInfo.InvariantCulture);
    }

    // One logged event, as the tests read it.
    public sealed class LoggedEvent
    {
        public string Name { get; internal set; }
        public Parameter[] Parameters { get; internal set; }
        public object this[string parameterName] => Parameters.FirstOrDefault(p => p.Name == parameterName)?.Value;
        public override string ToString() => Parameters.Length == 0 ? Name : Name + " " + string.Join(", ", Parameters.Select(p => p.ToString()));
    }

    public static class FirebaseAnalytics
    {
        static readonly List<LoggedEvent> logged = new List<LoggedEvent>();

        static FirebaseAnalytics() { EngineLoop.ResetHooks += () => { lock (logged) logged.Clear(); }; }

        public static IReadOnlyList<LoggedEvent> LoggedEvents { get { lock (logged) return logged.ToList(); } }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            var e = new LoggedEvent { Name = name, Parameters = parameters ?? new Parameter[0] };
            lock (logged) logged.Add(e);
            Debug.Log("Analytics: " + e);
        }
    }
}
