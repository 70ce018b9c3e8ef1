using System;
using AppCore;

namespace GaldaLia.Requests
{
    internal static class ExceptionError
    {
        internal static void ExceptionsController(Exception exception, string area, string kind, int line) =>
            CheckingError.Ex(exception, area, kind, line);
    }
}
