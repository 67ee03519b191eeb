/*
 * First startup step (order 0). It installs a localizable sentence builder for the CommandLine
 * library's generated text, then has the args parser service parse the process arguments.
 * Unparsable arguments show help and return false, which stops startup, and a summary that is
 * still null after parsing is treated as an error. The logger is prepared later, at order 3, so
 * exceptions here are normally rethrown rather than logged.
 */
using System;
using CommandLine;
using CommandLine.Text;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Models.Multilingualism;
using Installer.Services.ApplicationServices.AppStartupPreparer;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.OtherOperations
{
    public class CommandLinePreparer : IStartupOperationSync
    {
        #region Fields

        private readonly IArgsParserService _argsParserService;

        #endregion

        #region Constructor

        public CommandLinePreparer(IArgsParserService argsParserService)
        {
            _argsParserService = argsParserService;
        }

        #endregion

        #region Properties

        public bool IgnoreResult => false;

        public int OperationExecutionOrder => 0;

        #endregion

        #region Methods

        public bool Execute()
        {
            try
            {
                // Set before parsing so that any help or error text produced during ParseResult
                // and DisplayHelp uses the localized sentence builder.
                SentenceBuilder.Factory = () => new LocalizableSentenceBuilder();

                _argsParserService.ParseResult();

                if (_argsParserService.ParserSummaryResult == ParserResultType.NotParsed)
                {
                    _argsParserService.DisplayHelp();
                    return false;
                }

                // Checked only after the NotParsed case, so a null summary throws and is handled
                // by the catch below like any other failure.
                if (_argsParserService.ParserSummaryResult == null)
                {
                    throw new InvalidOperationException("Parser is not initialized. Please use ParseResult method first.");
                }

                return true;
            }
            catch (Exception ex)
            {
                if (!Logger.IsLoggerPrepared) throw; // throw exception because the purpose of this method is to log it. It isn't log-able if logger isn't initialized yet.
                Logger.Exception(ex, "Something went wrong while preparing command line parser.");
            }

            return false;
        }

        #endregion
    }
}
