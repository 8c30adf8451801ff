/*
 * Wraps the RotateEffect.ps pixel shader from this assembly's resources as a WPF effect with four
 * numeric parameters, all defaulting to 0. The constructor loads the shader and pushes Input and
 * all four constants so their defaults reach the GPU. After that, each setter triggers its
 * callback. The callbacks write RotationAmountX, RotationAmountY, RotationOriginX and
 * RotationOriginY into constant registers c0 through c3 in that order, while Input feeds sampler
 * register s0.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Reflection;

namespace Shaders
{
    public class RotateEffect : ShaderEffect
    {
        public RotateEffect()
        {
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            // The URI is built from the executing assembly's name, so RotateEffect.ps must be
            // embedded as a resource under Resources in that assembly.
            var resourceUri = "pack://application:,,,/" + assemblyName.Name + ";component/Resources/RotateEffect.ps";
            PixelShader = new PixelShader { UriSource = new Uri(resourceUri) };

            // Update the shader constants.
            UpdateShaderValue(InputProperty);
            // Each constant needs its own call here. A property left at its default never fires
            // its callback, so skipping one would leave that register without its 0 until the
            // property is set.
            UpdateShaderValue(RotationAmountXProperty);
            UpdateShaderValue(RotationAmountYProperty);
            UpdateShaderValue(RotationOriginXProperty);
            UpdateShaderValue(RotationOriginYProperty);
        }

        /// <summary> 
        /// The brush representing the input texture.
        /// </summary> 
        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(RotateEffect), 0);

        public double RotationAmountX
        {
            get { return (double)GetValue(RotationAmountXProperty); }
            set { SetValue(RotationAmountXProperty, value); }
        }
        public static readonly DependencyProperty RotationAmountXProperty = DependencyProperty.Register("RotationAmountX", typeof(double), typeof(RotateEffect), new UIPropertyMetadata(0D, PixelShaderConstantCallback(0)));

        public double RotationAmountY
        {
            get { return (double)GetValue(RotationAmountYProperty); }
            set { SetValue(RotationAmountYProperty, value); }
        }
        public static readonly DependencyProperty RotationAmountYProperty = DependencyProperty.Register("RotationAmountY", typeof(double), typeof(RotateEffect), new UIPropertyMetadata(0D, PixelShaderConstantCallback(1)));

        public double RotationOriginX
        {
            get { return (double)GetValue(RotationOriginXProperty); }
            set { SetValue(RotationOriginXProperty, value); }
        }
        /// <summary>
        /// Register indices must stay distinct within this effect and match what the shader reads.
        /// Each of the four doubles is narrowed to one float.
        /// </summary>
        public static readonly DependencyProperty RotationOriginXProperty = DependencyProperty.Register("RotationOriginX", typeof(double), typeof(RotateEffect), new UIPropertyMetadata(0D, PixelShaderConstantCallback(2)));

        public double RotationOriginY
        {
            get { return (double)GetValue(RotationOriginYProperty); }
            set { SetValue(RotationOriginYProperty, value); }
        }
        public static readonly DependencyProperty RotationOriginYProperty = DependencyProperty.Register("RotationOriginY", typeof(double), typeof(RotateEffect), new UIPropertyMetadata(0D, PixelShaderConstantCallback(3)));
    }
}
