using System.Windows.Controls;

namespace Installer.Views.Stages;

/// <summary>
/// The update stage: install, repair or clean install, with the custom component list.
/// </summary>
public partial class UpdateStageView : UserControl
{
    public UpdateStageView()
    {
        InitializeComponent();
    }
}
