/*
 * A button base whose image is given as a URI string: assigning IconImageUri loads a BitmapImage
 * and stores it in IconImage, which a control template can bind to. The static constructor
 * registers both properties and points the default style key at this type so its own theme style
 * applies.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using System.Diagnostics.CodeAnalysis;

namespace Dorrevia.T4CClient
{
    [ExcludeFromCodeCoverage]
    public class DynamicImageButton : ButtonBase
    {
        public static readonly DependencyProperty IconImageUriProperty;
        public static readonly DependencyProperty IconImageProperty;

        static DynamicImageButton()
        {
            IconImageUriProperty = DependencyProperty.Register("IconImageUri",
                typeof(string), 
                typeof(DynamicImageButton), 
                new UIPropertyMetadata(string.Empty, 
                    (o, e) =>
                    {
                        try
                        {
                            // RelativeOrAbsolute accepts both absolute and relative paths; a
                            // malformed string throws, and the catch rethrows it to whoever set
                            // the property.
                            Uri iconImageUri = new Uri((string)e.NewValue, UriKind.RelativeOrAbsolute);
                            DynamicImageButton btn = o as DynamicImageButton;
                            BitmapImage img = new BitmapImage(iconImageUri);
                            btn.SetValue(DynamicImageButton.IconImageProperty, img);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }));

            IconImageProperty = DependencyProperty.Register("IconImage", typeof(BitmapImage), typeof(DynamicImageButton), new UIPropertyMetadata(null));

            // Without this override the control would pick up the ButtonBase style instead of one
            // keyed to DynamicImageButton.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DynamicImageButton), new FrameworkPropertyMetadata(typeof(DynamicImageButton)));
        }

        public string IconImageUri
        {
            get { return (string)GetValue(IconImageUriProperty); }
            set { SetValue(IconImageUriProperty, value); }
        }

        public BitmapImage IconImage
        {
            get { return (BitmapImage)GetValue(IconImageProperty); }
            set { SetValue(IconImageProperty, value); }
        }
    }
}
