using System.Windows.Controls;

namespace Installer.Views.Stages;

/// <summary>
/// The consent stage: the consent texts, accept and decline.
/// </summary>
public partial class ConsentStageView : UserControl
{
    public ConsentStageView()
    {
        InitializeComponent();
    }
}
