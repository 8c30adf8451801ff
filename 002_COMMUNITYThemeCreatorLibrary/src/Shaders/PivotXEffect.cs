/*
 * Wraps the PivotXEffect.ps pixel shader from this assembly's resources as a WPF effect driven by
 * one number, PivotAmountX. The constructor loads the shader and pushes Input and PivotAmountX so
 * the default 0 reaches the GPU. Each later change to PivotAmountX goes through its callback into
 * constant register c0, and Input feeds sampler register s0.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Reflection;

namespace Shaders
{
    public class PivotXEffect : ShaderEffect
    {
        public PivotXEffect()
        {
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            var resourceUri = "pack://application:,,,/" + assemblyName.Name + ";component/Resources/PivotXEffect.ps";
            PixelShader = new PixelShader { UriSource = new Uri(resourceUri) };

            // Update the shader constants.
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(PivotAmountXProperty);
        }

        /// <summary> 
        /// The brush representing the input texture.
        /// </summary> 
        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(PivotXEffect), 0);

        public double PivotAmountX
        {
            get { return (double)GetValue(PivotAmountXProperty); }
            set { SetValue(PivotAmountXProperty, value); }
        }
        /// <summary>
        /// The double is narrowed to a single float when it is written to register c0.
        /// </summary>
        public static readonly DependencyProperty PivotAmountXProperty = DependencyProperty.Register("PivotAmountX", typeof(double), typeof(PivotXEffect), new UIPropertyMetadata(0D, PixelShaderConstantCallback(0)));
    }
}
