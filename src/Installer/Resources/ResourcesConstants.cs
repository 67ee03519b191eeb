namespace Installer.Resources;

/// <summary>
/// Determines constant links to installer's source files: images, fonts and so on.
/// </summary>
public static class ResourcesConstants
{
    /// <summary>
    /// Intel taskbar logo.
    /// </summary>
    public static Uri IntelIcon => new("pack://application:,,,/Resources/Images/Icons/intelIcon.ico", UriKind.Absolute);
        
    /// <summary>
    /// Warning icon (yellow exclamation).
    /// </summary>
    public static Uri YellowExclamationMark => new("pack://application:,,,/Resources/Images/YellowExclamationMark.png", UriKind.Absolute);
    
    /// <summary>
    /// Checkbox icon.
    /// </summary>
    public static Uri CheckboxCheckedImg => new("pack://application:,,,/Resources/Images/GreyCheckMark.png", UriKind.Absolute);
    
    /// <summary>
    /// Check-mark icon for component item.
    /// </summary>
    public static Uri ComponentCheckMarkImg => new("pack://application:,,,/Resources/Images/BlueCheckMark.png", UriKind.Absolute);
    
    /// <summary>
    /// Red cross icon for component item.
    /// </summary>
    public static Uri ComponentRedCrossImg => new("pack://application:,,,/Resources/Images/ThinRedCross.png", UriKind.Absolute);
    
    /// <summary>
    /// Close window icon.
    /// </summary>
    public static Uri CloseWhiteCrossImg => new("pack://application:,,,/Resources/Images/WhiteCrossIcon.png", UriKind.Absolute);
    
    /// <summary>
    /// Red cross icon.
    /// </summary>
    public static Uri RedCrossImg => new("pack://application:,,,/Resources/Images/RedCrossIcon.png", UriKind.Absolute);
    
    /// <summary>
    /// Small logo image.
    /// </summary>
    public static Uri SmallIntelLogoImg => new("pack://application:,,,/Resources/Images/logo-energyblue-white-92x36px.png", UriKind.Absolute);
    
    /// <summary>
    /// Big logo image for installer splash.
    /// </summary>
    public static Uri BigIntelLogoImg => new("pack://application:,,,/Resources/Images/unboxed_energyblue_white_175px.png", UriKind.Absolute);

    /// <summary>
    /// Static background.
    /// </summary>
    public static Uri StaticBackgroundImg => new("pack://application:,,,/Resources/Images/Smoke.png", UriKind.Absolute);
    
    /// <summary>
    /// Static background.
    /// </summary>
    public static Uri StaticBackgroundArcImg => new("pack://application:,,,/Resources/Images/StaticBackgroundArc.png", UriKind.Absolute);
    
    /// <summary>
    /// Dynamic background mp4.
    /// </summary>
    public static Uri BackgroundVideo => new("pack://siteoforigin:,,,/Resources/Images/SmokeV3.mp4", UriKind.Absolute);

    /// <summary>
    /// Dynamic background mp4 with arc colors.
    /// </summary>
    public static Uri BackgroundVideoArc => new("pack://siteoforigin:,,,/Resources/Images/DynamicBackgroundArc.mp4", UriKind.Absolute);
}
