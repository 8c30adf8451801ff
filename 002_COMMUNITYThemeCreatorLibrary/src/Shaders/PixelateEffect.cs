/*
 * Wraps the PixelateEffect.ps pixel shader from this assembly's resources as a WPF effect
 * controlled by one number, Pixelation. The constructor loads the shader and pushes Input and
 * Pixelation so the default reaches the GPU. Each later change to Pixelation goes through its
 * callback into constant register c0, and Input feeds sampler register s0.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Reflection;

namespace Shaders
{
    public class PixelateEffect : ShaderEffect
    {
        public PixelateEffect()
        {
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            var resourceUri = "pack://application:,,,/" + assemblyName.Name + ";component/Resources/PixelateEffect.ps";
            PixelShader = new PixelShader { UriSource = new Uri(resourceUri) };

            // Update the shader constants.
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(PixelationProperty);
        }

        /// <summary> 
        /// The brush representing the input texture.
        /// </summary> 
        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(PixelateEffect), 0);

        public double Pixelation
        {
            get { return (double)GetValue(PixelationProperty); }
            set { SetValue(PixelationProperty, value); }
        }
        /// <summary>
        /// The default is 1 rather than 0, and the constructor pushes it. The double is narrowed to
        /// a float in register c0.
        /// </summary>
        public static readonly DependencyProperty PixelationProperty = DependencyProperty.Register("Pixelation", typeof(double), typeof(PixelateEffect), new UIPropertyMetadata(1D, PixelShaderConstantCallback(0)));
    }
}
