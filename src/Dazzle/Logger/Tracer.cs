/*
 * Writes messages to System.Diagnostics.Trace tagged with a category, and the private constructor
 * limits instances to the three shared ones. Trace passes the category separately, while Error
 * prepends it to the text. The format overload formats with the current culture before delegating.
 */
namespace Dazzle.Logger
{
    /// <summary>
    /// Writes the messages of one category to System.Diagnostics.Trace.
    /// </summary>
    public class Tracer
    {
        public static Tracer DServices { get; } = new Tracer("DServices");
        public static Tracer IWS { get; } = new Tracer("IWS");
        public static Tracer AccountMigration { get; } = new Tracer("AccountMigration");

        private readonly string category;

        private Tracer(string category)
        {
            this.category = category;
        }

        public void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message, category);
        }

        public void Trace(string format, params object[] args)
        {
            Trace(string.Format(format, args));
        }

        public void Error(string message)
        {
            System.Diagnostics.Trace.TraceError(category + ": " + message);
        }
    }
}
