/*
 * Exposes the CRTEffect.ps pixel shader, stored in this assembly's resources, as a WPF effect with
 * a sampled input and two two-component parameters. The constructor loads the shader, then pushes
 * every property's current value. After that, each set of DistortionScale or CrtScale goes through
 * its change callback into shader constant registers c0 and c1, while Input feeds sampler register
 * s0.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Reflection;

namespace Shaders
{
    public class CRTEffect : ShaderEffect
    {
        public CRTEffect()
        {
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            // The pack URI is built from the executing assembly's name, so CRTEffect.ps must be
            // compiled into that assembly as a resource at this path.
            var resourceUri = "pack://application:,,,/" + assemblyName.Name + ";component/Resources/CRTEffect.ps";
            PixelShader = new PixelShader { UriSource = new Uri(resourceUri) };

            // Update the shader constants.
            UpdateShaderValue(InputProperty);
            // Default values never raise the change callbacks, so without these calls the shader
            // would not receive (5, 6) and (1, 1) until a property is set.
            UpdateShaderValue(DistortionScaleProperty);
            UpdateShaderValue(CrtScaleProperty);
        }

        /// <summary> 
        /// The brush representing the input texture.
        /// </summary> 
        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(CRTEffect), 0);

        public Point DistortionScale
        {
            get { return (Point)GetValue(DistortionScaleProperty); }
            set { SetValue(DistortionScaleProperty, value); }
        }
        public static readonly DependencyProperty DistortionScaleProperty = DependencyProperty.Register("DistortionScale", typeof(Point), typeof(CRTEffect), new UIPropertyMetadata(new Point(5, 6), PixelShaderConstantCallback(0)));

        public Point CrtScale
        {
            get { return (Point)GetValue(CrtScaleProperty); }
            set { SetValue(CrtScaleProperty, value); }
        }
        public static readonly DependencyProperty CrtScaleProperty = DependencyProperty.Register("CrtScale", typeof(Point), typeof(CRTEffect), new UIPropertyMetadata(new Point(1, 1), PixelShaderConstantCallback(1)));
    }
}
