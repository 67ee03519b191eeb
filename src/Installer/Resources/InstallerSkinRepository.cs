/*
 * Supplies the installer's two visual skins as new InstallerSkinModel instances built on each
 * property read. Each skin pairs a static background image and a background video with a button
 * color.
 */
using System.Windows;
using System.Windows.Media;
using Installer.Models.ServiceModels;

namespace Installer.Resources;

/// <summary>
/// Represents installer skins.
/// </summary>
public static class InstallerSkinRepository
{
    /// <summary>
    /// Represents base installer skin.
    /// </summary>
    public static InstallerSkinModel BaseSkin => new InstallerSkinModel(
        new BackgroundModel(ResourcesConstants.StaticBackgroundImg)
        {
            DynamicBackground = new BackgroundData(ResourcesConstants.BackgroundVideo)
        },
        new ButtonModel(
            Color.FromArgb(127, 0, 199, 253)));
    
    /// <summary>
    /// Represents installer skin with arc colors.
    /// </summary>
    public static InstallerSkinModel ArcSkin
    {
        get
        {
            // Horizontal opacity mask over the video. Alpha is 180 from the left edge to 20% of
            // the width, fades to 120 at 40%, then holds at 120 to the right edge; only the alpha
            // of the white stops matters for a mask.
            var opacityMask = new LinearGradientBrush
            {
                // Horizontal gradient
                StartPoint = new Point(0, 0.5), 
                EndPoint = new Point(1, 0.5),
                
                // Transparency gradient rules 
                GradientStops = 
                {
                    // left side
                    new GradientStop(Color.FromArgb(180, 255, 255, 255), 0.0),
                    new GradientStop(Color.FromArgb(180, 255, 255, 255), 0.2),
                    new GradientStop(Color.FromArgb(120, 255, 255, 255), 0.4),

                    // right side
                    new GradientStop(Color.FromArgb(120, 255, 255, 255), 1.0)
                }
            };
            // Freezing makes the brush read-only, so it can be shared across threads and is no
            // longer tracked for changes.
            opacityMask.Freeze();

            return new InstallerSkinModel(
                new BackgroundModel(ResourcesConstants.StaticBackgroundArcImg)
                {
                    DynamicBackground = new BackgroundData(ResourcesConstants.BackgroundVideoArc)
                    {
                        OpacityMask = opacityMask
                    }
                },
                new ButtonModel(
                    color: Color.FromRgb(0, 15, 138)));
        }
    }
}
