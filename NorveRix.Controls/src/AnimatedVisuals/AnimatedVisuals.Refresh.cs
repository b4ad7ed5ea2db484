/*
 * Builds a 40 by 40 animated refresh icon for a composition-based animated visual player. Two
 * arrow shapes, each the other reflected through the origin, share one morphing path and rotate
 * together by about half a turn over 28 frames at 24 frames per second. The outer source class
 * reports the timing and creates a fresh visual for each request. The nested visual builds its
 * whole composition tree in its constructor through a chain of factory methods; these store shared
 * objects in fields that later factories read. One paused animation controller, whose Progress
 * follows the root visual's "Progress" property, drives both the path morph and the rotation, so
 * the player moves the animation by writing that one scalar.
 */
namespace AnimatedVisuals
{
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.Controls.IAnimatedVisualSource")]
    [global::WinRT.WinRTExposedType(typeof(global::WinRT.NorveRix_ControlsVtableClasses.AnimatedVisuals_RefreshWinRTTypeDetails))]
    public sealed class Refresh : global::Microsoft.UI.Xaml.Controls.IAnimatedVisualSource
    {
        /// <summary>
        /// 11666666 ticks of 100 ns is about 1.1667 s, which is 28 frames divided by 24 frames per
        /// second.
        /// </summary>
        internal const long c_durationTicks = 11666666L;

        /// <summary>
        /// Discards the diagnostics output and delegates to the overload below.
        /// </summary>
        public global::Microsoft.UI.Xaml.Controls.IAnimatedVisual TryCreateAnimatedVisual(global::Microsoft.UI.Composition.Compositor compositor)
        {
            object diagnostics = null;
            return TryCreateAnimatedVisual(compositor, out diagnostics);
        }
        /// <summary>
        /// Each call builds a new, independent visual tree on the given compositor, and diagnostics
        /// is always set to null.
        /// </summary>
        public global::Microsoft.UI.Xaml.Controls.IAnimatedVisual TryCreateAnimatedVisual(global::Microsoft.UI.Composition.Compositor compositor, out object diagnostics)
        {
            diagnostics = null;
            return new Refresh_AnimatedVisual(compositor);
        }
        public double FrameCount { get { return 28; } }
        public double Framerate { get { return 24; } }
        public global::System.TimeSpan Duration { get { return global::System.TimeSpan.FromTicks(c_durationTicks); } }

        /// <summary>
        /// Maps a frame number to progress by dividing by the 28-frame length, so frame 14 gives
        /// 0.5 and frame 28 gives 1; values outside 0 to 28 are not clamped.
        /// </summary>
        public double FrameToProgress(double frameNumber)
        {
            return (double)(frameNumber) / 28;
        }
        /// <summary>
        /// Returns a new empty dictionary on every read, so the animation exposes no named markers.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyDictionary<string,double> Markers { get { return new global::System.Collections.Generic.Dictionary<string, double>(); } }
        public void SetColorProperty(string propertyName, global::Windows.UI.Color value)
        {
        }
        public void SetScalarProperty(string propertyName, double value)
        {
        }
        /// <summary>
        /// Owns one composition tree for the icon. Fields named after factory methods are filled as
        /// those methods run during construction, and later factories then read them directly to
        /// share the same object.
        /// </summary>
        [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.Controls.IAnimatedVisual")]
        [global::WinRT.WinRTExposedType(typeof(global::WinRT.NorveRix_ControlsVtableClasses.AnimatedVisuals_Refresh_Refresh_AnimatedVisualWinRTTypeDetails))]
        private sealed class Refresh_AnimatedVisual : global::Microsoft.UI.Xaml.Controls.IAnimatedVisual, global::System.IDisposable
        {
            /// <summary>
            /// Same 28-frame, 24 fps length as the outer class; every key-frame animation here uses
            /// it, so progress 0 to 1 spans the whole clip.
            /// </summary>
            private const long c_durationTicks = 11666666L;

            private readonly global::Microsoft.UI.Composition.Compositor _c;
            /// <summary>
            /// One expression animation is reused for every property binding instead of creating
            /// one per binding.
            /// </summary>
            private readonly global::Microsoft.UI.Composition.ExpressionAnimation _reusableExpressionAnimation;
            /// <summary>
            /// Set while the path geometry is built; the rotation animation in ContainerShape reads
            /// this field, so it must already exist by then.
            /// </summary>
            private global::Microsoft.UI.Composition.AnimationController _animationController_0;
            private global::Microsoft.UI.Composition.CompositionColorBrush _colorBrush_AlmostLavender_FFDFEFFD;
            private global::Microsoft.UI.Composition.CompositionColorBrush _colorBrush_AlmostSteelBlue_FF4788C7;
            private global::Microsoft.UI.Composition.CompositionPath _path_0;
            private global::Microsoft.UI.Composition.CompositionPath _path_1;
            private global::Microsoft.UI.Composition.CompositionPathGeometry _pathGeometry;
            private global::Microsoft.UI.Composition.ContainerVisual _root;
            private global::Microsoft.UI.Composition.CubicBezierEasingFunction _cubicBezierEasingFunction_0;
            private global::Microsoft.UI.Composition.StepEasingFunction _holdThenStepEasingFunction;
            private global::Microsoft.UI.Composition.StepEasingFunction _stepThenHoldEasingFunction;

            internal Refresh_AnimatedVisual(global::Microsoft.UI.Composition.Compositor compositor)
            {
                this._c = compositor;
                // Must exist before Root runs, because building the tree binds the controller
                // through BindProperty.
                this._reusableExpressionAnimation = compositor.CreateExpressionAnimation();
                // Builds the whole tree; the return value is not needed because Root also stores
                // it in _root.
                Root();
            }
            public global::Microsoft.UI.Composition.Visual RootVisual { get { return _root; } }
            public global::System.TimeSpan Duration { get { return global::System.TimeSpan.FromTicks(c_durationTicks); } }
            /// <summary>
            /// Matches the 40 by 40 size given to the shape visual.
            /// </summary>
            public global::System.Numerics.Vector2 Size { get { return new global::System.Numerics.Vector2(40F, 40F); } }

            /// <summary>
            /// Points the shared expression animation at one referenced object and starts it on the
            /// target property; clearing parameters first drops any reference left from an earlier
            /// binding.
            /// </summary>
            private void BindProperty(global::Microsoft.UI.Composition.CompositionObject target, string animatedPropertyName, string expression, string referenceParameterName, global::Microsoft.UI.Composition.CompositionObject referencedObject)
            {
                _reusableExpressionAnimation.ClearAllParameters();
                _reusableExpressionAnimation.Expression = expression;
                _reusableExpressionAnimation.SetReferenceParameter(referenceParameterName, referencedObject);
                target.StartAnimation(animatedPropertyName, _reusableExpressionAnimation);
            }
            /// <summary>
            /// Creates a path key-frame animation spanning the full clip and seeds it with its
            /// first key frame; callers add the rest.
            /// </summary>
            private global::Microsoft.UI.Composition.PathKeyFrameAnimation CreatePathKeyFrameAnimation(float initialProgress, global::Microsoft.UI.Composition.CompositionPath initialValue, global::Microsoft.UI.Composition.CompositionEasingFunction initialEasingFunction)
            {
                var result = _c.CreatePathKeyFrameAnimation();
                result.Duration = global::System.TimeSpan.FromTicks(c_durationTicks);
                result.InsertKeyFrame(initialProgress, initialValue, initialEasingFunction);
                return result;
            }
            /// <summary>
            /// Scalar counterpart of the helper above: full-clip duration plus the first key frame.
            /// </summary>
            private global::Microsoft.UI.Composition.ScalarKeyFrameAnimation CreateScalarKeyFrameAnimation(float initialProgress, float initialValue, global::Microsoft.UI.Composition.CompositionEasingFunction initialEasingFunction)
            {
                var result = _c.CreateScalarKeyFrameAnimation();
                result.Duration = global::System.TimeSpan.FromTicks(c_durationTicks);
                result.InsertKeyFrame(initialProgress, initialValue, initialEasingFunction);
                return result;
            }
            /// <summary>
            /// Creates a sprite shape for the geometry with the given placement transform and fill
            /// brush.
            /// </summary>
            private global::Microsoft.UI.Composition.CompositionSpriteShape CreateSpriteShape(global::Microsoft.UI.Composition.CompositionGeometry geometry, global::System.Numerics.Matrix3x2 transformMatrix, global::Microsoft.UI.Composition.CompositionBrush fillBrush)
            {
                var result = _c.CreateSpriteShape(geometry);
                result.TransformMatrix = transformMatrix;
                result.FillBrush = fillBrush;
                return result;
            }

            /// <summary>
            /// The controller is paused so it never advances with time. Its Progress is instead
            /// bound to the root's "Progress" property, so writing that property scrubs every
            /// animation started with this controller. Root inserts that property before the tree
            /// is built, so the expression has a value to read.
            /// </summary>
            private global::Microsoft.UI.Composition.AnimationController AnimationController_0()
            {
                var result = _animationController_0 = _c.CreateAnimationController();
                result.Pause();
                BindProperty(result, "Progress", "_.Progress", "_", _root);
                return result;
            }
            /// <summary>
            /// Outline of one arrow centred near the origin (x about -10.5 to 10.5, y -17 to 17)
            /// with winding fill. Segments whose control points equal their end points are straight
            /// lines written as cubics. This is the path shown at the start and end of the clip.
            /// </summary>
            private global::Microsoft.Graphics.Canvas.Geometry.CanvasGeometry Geometry_0()
            {
                using (global::Microsoft.Graphics.Canvas.Geometry.CanvasPathBuilder builder = new global::Microsoft.Graphics.Canvas.Geometry.CanvasPathBuilder(null))
                {
                    builder.SetFilledRegionDetermination(global::Microsoft.Graphics.Canvas.Geometry.CanvasFilledRegionDetermination.Winding);
                    builder.BeginFigure(new global::System.Numerics.Vector2(-8F, 17F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(-8.776F, 17F), new global::System.Numerics.Vector2(-9.598F, 16.938F), new global::System.Numerics.Vector2(-10.5F, 16.81F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(-10.5F, 16.81F), new global::System.Numerics.Vector2(-10.5F, 12.778F), new global::System.Numerics.Vector2(-10.5F, 12.778F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(-9.661F, 12.925F), new global::System.Numerics.Vector2(-8.823F, 13F), new global::System.Numerics.Vector2(-8F, 13F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(-0.005F, 13F), new global::System.Numerics.Vector2(6.5F, 6.495F), new global::System.Numerics.Vector2(6.5F, -1.5F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(6.5F, -5.083F), new global::System.Numerics.Vector2(5.164F, -8.53F), new global::System.Numerics.Vector2(2.739F, -11.206F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(2.739F, -11.206F), new global::System.Numerics.Vector2(2.386F, -11.595F), new global::System.Numerics.Vector2(2.386F, -11.595F));
                    // These segments form the arrow head corner through (-0.5, -8.707), (-0.5,
                    // -17) and (7.793, -17); Geometry_1 moves exactly these points.
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(2.386F, -11.595F), new global::System.Numerics.Vector2(-0.5F, -8.707F), new global::System.Numerics.Vector2(-0.5F, -8.707F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(-0.5F, -8.707F), new global::System.Numerics.Vector2(-0.5F, -17F), new global::System.Numerics.Vector2(-0.5F, -17F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(-0.5F, -17F), new global::System.Numerics.Vector2(7.793F, -17F), new global::System.Numerics.Vector2(7.793F, -17F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(7.793F, -17F), new global::System.Numerics.Vector2(5.212F, -14.418F), new global::System.Numerics.Vector2(5.212F, -14.418F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(5.212F, -14.418F), new global::System.Numerics.Vector2(5.54F, -14.064F), new global::System.Numerics.Vector2(5.54F, -14.064F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(8.738F, -10.628F), new global::System.Numerics.Vector2(10.5F, -6.166F), new global::System.Numerics.Vector2(10.5F, -1.5F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(10.5F, 8.701F), new global::System.Numerics.Vector2(2.201F, 17F), new global::System.Numerics.Vector2(-8F, 17F));
                    builder.EndFigure(global::Microsoft.Graphics.Canvas.Geometry.CanvasFigureLoop.Closed);
                    return global::Microsoft.Graphics.Canvas.Geometry.CanvasGeometry.CreatePath(builder);
                }
            }
            /// <summary>
            /// Same outline as Geometry_0, with the same 13 cubic segments in the same order. Only
            /// the head segments differ: here they draw the head folded close to the curve, between
            /// (2.277, -11.711) and (5.137, -14.5). Because both paths share this structure, each
            /// morph key frame pairs matching segments.
            /// </summary>
            private global::Microsoft.Graphics.Canvas.Geometry.CanvasGeometry Geometry_1()
            {
                using (global::Microsoft.Graphics.Canvas.Geometry.CanvasPathBuilder builder = new global::Microsoft.Graphics.Canvas.Geometry.CanvasPathBuilder(null))
                {
                    builder.SetFilledRegionDetermination(global::Microsoft.Graphics.Canvas.Geometry.CanvasFilledRegionDetermination.Winding);
                    builder.BeginFigure(new global::System.Numerics.Vector2(-8F, 17F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(-8.776F, 17F), new global::System.Numerics.Vector2(-9.598F, 16.938F), new global::System.Numerics.Vector2(-10.5F, 16.81F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(-10.5F, 16.81F), new global::System.Numerics.Vector2(-10.5F, 12.778F), new global::System.Numerics.Vector2(-10.5F, 12.778F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(-9.661F, 12.925F), new global::System.Numerics.Vector2(-8.823F, 13F), new global::System.Numerics.Vector2(-8F, 13F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(-0.005F, 13F), new global::System.Numerics.Vector2(6.5F, 6.495F), new global::System.Numerics.Vector2(6.5F, -1.5F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(6.5F, -5.083F), new global::System.Numerics.Vector2(5.164F, -8.53F), new global::System.Numerics.Vector2(2.739F, -11.206F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(2.739F, -11.206F), new global::System.Numerics.Vector2(2.386F, -11.595F), new global::System.Numerics.Vector2(2.386F, -11.595F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(2.386F, -11.595F), new global::System.Numerics.Vector2(2.277F, -11.711F), new global::System.Numerics.Vector2(2.277F, -11.711F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(2.277F, -11.711F), new global::System.Numerics.Vector2(3.594F, -13F), new global::System.Numerics.Vector2(3.594F, -13F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(3.594F, -13F), new global::System.Numerics.Vector2(5.137F, -14.5F), new global::System.Numerics.Vector2(5.137F, -14.5F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(5.137F, -14.5F), new global::System.Numerics.Vector2(5.212F, -14.418F), new global::System.Numerics.Vector2(5.212F, -14.418F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(5.212F, -14.418F), new global::System.Numerics.Vector2(5.54F, -14.064F), new global::System.Numerics.Vector2(5.54F, -14.064F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(8.738F, -10.628F), new global::System.Numerics.Vector2(10.5F, -6.166F), new global::System.Numerics.Vector2(10.5F, -1.5F));
                    builder.AddCubicBezier(new global::System.Numerics.Vector2(10.5F, 8.701F), new global::System.Numerics.Vector2(2.201F, 17F), new global::System.Numerics.Vector2(-8F, 17F));
                    builder.EndFigure(global::Microsoft.Graphics.Canvas.Geometry.CanvasFigureLoop.Closed);
                    return global::Microsoft.Graphics.Canvas.Geometry.CanvasGeometry.CreatePath(builder);
                }
            }
            /// <summary>
            /// Opaque fill of RGB 223, 239, 253; the instance is stored so SpriteShape_1 shares it.
            /// </summary>
            private global::Microsoft.UI.Composition.CompositionColorBrush ColorBrush_AlmostLavender_FFDFEFFD()
            {
                return _colorBrush_AlmostLavender_FFDFEFFD = _c.CreateColorBrush(global::Windows.UI.Color.FromArgb(255, 223, 239, 253));
            }
            /// <summary>
            /// Opaque stroke of RGB 71, 136, 199; stored for sharing with SpriteShape_1.
            /// </summary>
            private global::Microsoft.UI.Composition.CompositionColorBrush ColorBrush_AlmostSteelBlue_FF4788C7()
            {
                return _colorBrush_AlmostSteelBlue_FF4788C7 = _c.CreateColorBrush(global::Windows.UI.Color.FromArgb(255, 71, 136, 199));
            }
            /// <summary>
            /// Offset 20, 20 puts the geometry origin at the centre of the 40 by 40 visual, so
            /// rotating this container turns both arrows about the icon centre. SpriteShape_0 must
            /// be added before SpriteShape_1, and the rotation must start last, because both read
            /// fields that SpriteShape_0 fills.
            /// </summary>
            private global::Microsoft.UI.Composition.CompositionContainerShape ContainerShape()
            {
                var result = _c.CreateContainerShape();
                result.Offset = new global::System.Numerics.Vector2(20F, 20F);
                var shapes = result.Shapes;
                shapes.Add(SpriteShape_0());
                shapes.Add(SpriteShape_1());
                result.StartAnimation("RotationAngleInDegrees", RotationAngleInDegreesScalarAnimation_0_to_m180(), _animationController_0);
                return result;
            }
            /// <summary>
            /// Stored so later key frames reuse this same path instance.
            /// </summary>
            private global::Microsoft.UI.Composition.CompositionPath Path_0()
            {
                return _path_0 = new global::Microsoft.UI.Composition.CompositionPath(Geometry_0());
            }
            /// <summary>
            /// Stored so the key frame at 20/28 reuses this same path instance.
            /// </summary>
            private global::Microsoft.UI.Composition.CompositionPath Path_1()
            {
                return _path_1 = new global::Microsoft.UI.Composition.CompositionPath(Geometry_1());
            }
            /// <summary>
            /// Creates the one geometry shared by both arrows and starts the path morph on it.
            /// Arguments are evaluated left to right, so the key-frame animation, which creates the
            /// easing functions, is built before the controller.
            /// </summary>
            private global::Microsoft.UI.Composition.CompositionPathGeometry PathGeometry()
            {
                var result = _pathGeometry = _c.CreatePathGeometry();
                result.StartAnimation("Path", PathKeyFrameAnimation_0(), AnimationController_0());
                return result;
            }
            /// <summary>
            /// First arrow, shifted by (8, 1.5). Building it creates the geometry, both brushes
            /// and, through them, the controller and easing functions that later factories read
            /// from fields.
            /// </summary>
            private global::Microsoft.UI.Composition.CompositionSpriteShape SpriteShape_0()
            {
                var geometry = PathGeometry();
                var brush = ColorBrush_AlmostLavender_FFDFEFFD();
                var result = CreateSpriteShape(geometry, new global::System.Numerics.Matrix3x2(1F, 0F, 0F, 1F, 8F, 1.5F), brush);
                result.StrokeBrush = ColorBrush_AlmostSteelBlue_FF4788C7();
                result.StrokeMiterLimit = 5F;
                return result;
            }
            /// <summary>
            /// Second arrow. The matrix (-1, 0, 0, -1, -8, -1.5) maps a point p to -(p + (8, 1.5)),
            /// which is the first arrow reflected through the origin. For example, outline point
            /// (-8, 17) lands at (0, 18.5) in the first arrow and at (0, -18.5) here. Sharing the
            /// geometry makes both arrows morph together.
            /// </summary>
            private global::Microsoft.UI.Composition.CompositionSpriteShape SpriteShape_1()
            {
                var geometry = _pathGeometry;
                var brush = _colorBrush_AlmostLavender_FFDFEFFD;
                var result = CreateSpriteShape(geometry, new global::System.Numerics.Matrix3x2(-1F, 0F, 0F, -1F, -8F, -1.5F), brush);
                result.StrokeBrush = _colorBrush_AlmostSteelBlue_FF4788C7;
                result.StrokeMiterLimit = 5F;
                return result;
            }
            /// <summary>
            /// Assigns _root before building children, because the controller binding references
            /// _root. "Progress" is inserted at 0 before the shape visual is built for the same
            /// reason.
            /// </summary>
            private global::Microsoft.UI.Composition.ContainerVisual Root()
            {
                var result = _root = _c.CreateContainerVisual();
                var props = result.Properties;
                props.InsertScalar("Progress", 0F);
                result.Children.InsertAtTop(ShapeVisual_0());
                return result;
            }
            /// <summary>
            /// Ease for the morph and rotation segments: control points (0.333, 0) and (0.667, 1)
            /// start slowly and end slowly.
            /// </summary>
            private global::Microsoft.UI.Composition.CubicBezierEasingFunction CubicBezierEasingFunction_0()
            {
                return _cubicBezierEasingFunction_0 = _c.CreateCubicBezierEasingFunction(new global::System.Numerics.Vector2(0.333F, 0F), new global::System.Numerics.Vector2(0.667F, 1F));
            }
            /// <summary>
            /// Key frames sit at frames 0, 3, 8, 20 and 25. The first path holds to frame 3, morphs
            /// into the second by frame 8, stays until frame 20, morphs back by frame 25 and then
            /// holds to the end. Building this creates both paths and the step and Bezier easing
            /// functions, which later key frames and the rotation read from fields.
            /// </summary>
            private global::Microsoft.UI.Composition.PathKeyFrameAnimation PathKeyFrameAnimation_0()
            {
                var result = CreatePathKeyFrameAnimation(0F, Path_0(), StepThenHoldEasingFunction());
                result.InsertKeyFrame(0.10714286F, _path_0, HoldThenStepEasingFunction());
                result.InsertKeyFrame(0.2857143F, Path_1(), CubicBezierEasingFunction_0());
                result.InsertKeyFrame(0.71428573F, _path_1, _c.CreateCubicBezierEasingFunction(new global::System.Numerics.Vector2(0.167F, 0.167F), new global::System.Numerics.Vector2(0.833F, 0.833F)));
                result.InsertKeyFrame(0.89285713F, _path_0, _cubicBezierEasingFunction_0);
                return result;
            }
            /// <summary>
            /// Rotation key frames sit at frames 0, 3, 6, 23 and 25 (0.21428572 is 6/28 and
            /// 0.8214286 is 23/28). The arrows stay still until frame 3, wind up to +4 by frame 6,
            /// sweep to -184 by frame 23 and settle at -180 by frame 25. Since each arrow is the
            /// other reflected through the origin, the final half turn looks like the starting
            /// pose.
            /// </summary>
            private global::Microsoft.UI.Composition.ScalarKeyFrameAnimation RotationAngleInDegreesScalarAnimation_0_to_m180()
            {
                var result = CreateScalarKeyFrameAnimation(0F, 0F, _stepThenHoldEasingFunction);
                result.InsertKeyFrame(0.10714286F, 0F, _holdThenStepEasingFunction);
                result.InsertKeyFrame(0.21428572F, 4F, _cubicBezierEasingFunction_0);
                result.InsertKeyFrame(0.8214286F, -184F, _cubicBezierEasingFunction_0);
                result.InsertKeyFrame(0.89285713F, -180F, _cubicBezierEasingFunction_0);
                return result;
            }
            /// <summary>
            /// Size matches the icon's 40 by 40 bounds.
            /// </summary>
            private global::Microsoft.UI.Composition.ShapeVisual ShapeVisual_0()
            {
                var result = _c.CreateShapeVisual();
                result.Size = new global::System.Numerics.Vector2(40F, 40F);
                result.Shapes.Add(ContainerShape());
                return result;
            }
            /// <summary>
            /// Stored so the rotation animation reuses this same instance.
            /// </summary>
            private global::Microsoft.UI.Composition.StepEasingFunction HoldThenStepEasingFunction()
            {
                var result = _holdThenStepEasingFunction = _c.CreateStepEasingFunction();
                result.IsFinalStepSingleFrame = true;
                return result;
            }
            /// <summary>
            /// Stored so the rotation animation reuses this same instance.
            /// </summary>
            private global::Microsoft.UI.Composition.StepEasingFunction StepThenHoldEasingFunction()
            {
                var result = _stepThenHoldEasingFunction = _c.CreateStepEasingFunction();
                result.IsInitialStepSingleFrame = true;
                return result;
            }
            /// <summary>
            /// Disposes only the root visual; the null-conditional skips the call when no root is
            /// set.
            /// </summary>
            void global::System.IDisposable.Dispose()
            {
                ((global::Microsoft.UI.Composition.CompositionObject)_root)?.Dispose();
            }
        }
    }
}
