using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CheckersAgreement;

/// <summary>
/// Asks an add-on's registered checkers one after another: the first that says no stops the rest,
/// an empty checker list says yes, and an exception in any checker says no.
/// </summary>
public static class CheckersAgreement
{
    public static bool AllAgree<TChecker>(IEnumerable<TChecker> checkers, Func<TChecker, bool> agrees, string question)
    {
        try
        {
            return checkers.All(agrees);
        }
        catch (Exception e)
        {
            Logger.Exception(e, $"Something went wrong while checking if {question}.");
        }

        return false;
    }

    public static async Task<bool> AllAgreeAsync<TChecker>(IEnumerable<TChecker> checkers, Func<TChecker, Task<bool>> agrees,
        string question)
    {
        try
        {
            foreach (var checker in checkers)
            {
                if (!await agrees(checker).ConfigureAwait(false))
                {
                    return false;
                }
            }

            return true;
        }
        catch (Exception e)
        {
            Logger.Exception(e, $"Something went wrong while checking if {question}.");
        }

        return false;
    }
}
