/*
 * Writes a message to the daily ErrorLog file through LogWriter.
 */
namespace FT.GenericBL
{
    public static class ErrorLog
    {
        public static void WriteLog(string source, string step, string message)
        {
            LogWriter.WriteLog(source, step, message, "ErrorLog");
        }
    }
}
