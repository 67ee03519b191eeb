/*
 * Hooks three global exception sources to one logging routine: the AppDomain's unhandled
 * exceptions, the WPF dispatcher's unhandled exceptions, and unobserved task exceptions.
 * Dispatcher and task exceptions are marked handled or observed after logging so the application
 * keeps running. The AppDomain event offers no such option, so the process may still terminate. A
 * null app registers nothing at all.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.AppUnhandledExceptionHandler
{
    public class AppUnhandledExceptionHandler : IAppUnhandledExceptionHandler
    {
        #region Methods

        public void SetupExceptionHandling(App app)
        {
            if (app == null)
            {
                return;
            }

            AppDomain.CurrentDomain.UnhandledException += (_, e) => LogUnhandledException((Exception)e.ExceptionObject, nameof(AppDomain) + ".CurrentDomain." + nameof(AppDomain.UnhandledException));
            app.DispatcherUnhandledException += (_, e) =>
            {
                LogUnhandledException(e.Exception, $"{nameof(Application)}.Current.{nameof(app.DispatcherUnhandledException)}");
                e.Handled = true;
            };
            TaskScheduler.UnobservedTaskException += (_, e) =>
            {
                LogUnhandledException(e.Exception, $"{nameof(TaskScheduler)}.{nameof(TaskScheduler.UnobservedTaskException)}");
                e.SetObserved();
            };
        }

        private static void LogUnhandledException(Exception exception, string source)
        {
            // Fallback text kept if reading the assembly name throws; on success it is replaced
            // and the source name does not appear in the message.
            var message = "Unhandled exception (" + source + ")";
            try
            {
                var assemblyName = typeof(App).Assembly.GetName();
                // Produces text of the form "Unhandled exception in <assembly name> v<version>",
                // formatted with the invariant culture.
                message = string.Format(
                    CultureInfo.InvariantCulture,
                    "Unhandled exception in {0} v{1}",
                    assemblyName.Name,
                    assemblyName.Version);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            finally
            {
                // The finally block logs the original exception whether or not the name lookup
                // failed.
                Logger.Exception(exception, message);
            }
        }

        #endregion
    }
}
