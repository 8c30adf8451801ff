/*
 * Wraps the PivotYEffect.ps pixel shader from this assembly's resources as a WPF effect driven by
 * one number, PivotAmountY. The constructor loads the shader and pushes Input and PivotAmountY so
 * the default 0 reaches the GPU. Later changes go through the property's callback into a shader
 * constant, and Input feeds sampler register s0.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Reflection;

namespace Shaders
{
    public class PivotYEffect : ShaderEffect
    {
        public PivotYEffect()
        {
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            var resourceUri = "pack://application:,,,/" + assemblyName.Name + ";component/Resources/PivotYEffect.ps";
            PixelShader = new PixelShader { UriSource = new Uri(resourceUri) };

            // Update the shader constants.
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(PivotAmountYProperty);
        }

        /// <summary> 
        /// The brush representing the input texture.
        /// </summary> 
        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(PivotYEffect), 0);

        public double PivotAmountY
        {
            get { return (double)GetValue(PivotAmountYProperty); }
            set { SetValue(PivotAmountYProperty, value); }
        }
        /// <summary>
        /// Unlike PivotXEffect, this value goes to register c1, so the shader must read its amount
        /// from c1; this class writes nothing to c0.
        /// </summary>
        public static readonly DependencyProperty PivotAmountYProperty =
    DependencyProperty.Register("PivotAmountY", typeof(double), typeof(PivotYEffect), new UIPropertyMetadata(0D, PixelShaderConstantCallback(1)));
    }
}
