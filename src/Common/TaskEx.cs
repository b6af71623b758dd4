using System;
using System.Threading.Tasks;
using Dratavo.Logging;

namespace Dratavo.Common
{
    public static class TaskEx
    {
        /// <summary>
        /// Runs the action on the thread pool and logs whatever it throws.
        /// </summary>
        public static void TryRun(Action action)
        {
            Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            });
        }
    }
}
