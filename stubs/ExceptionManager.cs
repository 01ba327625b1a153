// Stand-in for Microsoft.ApplicationBlocks.ExceptionManagement (not served by any registry):
// Publish writes the exception to standard error.
using System;

namespace Microsoft.ApplicationBlocks.ExceptionManagement
{
    public static class ExceptionManager
    {
        public static void Publish(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }
}
