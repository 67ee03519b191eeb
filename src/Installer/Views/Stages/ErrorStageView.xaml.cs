using System.Windows.Controls;

namespace Installer.Views.Stages;

/// <summary>
/// The error stage: the error texts and its buttons.
/// </summary>
public partial class ErrorStageView : UserControl
{
    public ErrorStageView()
    {
        InitializeComponent();
    }
}
