using System.Windows.Controls;

namespace Installer.Views.Stages;

/// <summary>
/// The terms stage: the agreement text, agree and close.
/// </summary>
public partial class TermsAndConditionsStageView : UserControl
{
    public TermsAndConditionsStageView()
    {
        InitializeComponent();
    }
}
