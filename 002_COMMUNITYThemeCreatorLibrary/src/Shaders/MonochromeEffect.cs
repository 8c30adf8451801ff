/*
 * Wraps the MonochromeEffect.ps pixel shader, loaded from this assembly's resources, as a WPF
 * effect whose only parameter is a tint color. The constructor loads the shader and pushes the
 * current Input and FilterColor values. Later changes to FilterColor reach shader constant
 * register c0 through its callback, and Input is bound to sampler register s0.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Reflection;

namespace Shaders
{
    public class MonochromeEffect : ShaderEffect
    {
        public MonochromeEffect()
        {
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            var resourceUri = "pack://application:,,,/" + assemblyName.Name + ";component/Resources/MonochromeEffect.ps";
            PixelShader = new PixelShader { UriSource = new Uri(resourceUri) };

            // Update the shader constants.
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(FilterColorProperty);
        }

        /// <summary> 
        /// The brush representing the input texture.
        /// </summary> 
        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(MonochromeEffect), 0);

        /// <summary> 
        /// The tint color for the effect.
        /// </summary> 
        public Color FilterColor
        {
            get { return (Color)GetValue(FilterColorProperty); }
            set { SetValue(FilterColorProperty, value); }
        }
        /// <summary>
        /// WPF passes a Color to the shader as four floats scaled to 0..1, so the default opaque
        /// (255, 255, 0) arrives as r=1, g=1, b=0, a=1.
        /// </summary>
        public static readonly DependencyProperty FilterColorProperty = DependencyProperty.Register("FilterColor", typeof(Color), typeof(MonochromeEffect), new UIPropertyMetadata(Color.FromArgb(255, 255, 255, 0), PixelShaderConstantCallback(0)));
    }
}
