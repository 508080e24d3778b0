/*
 * Gives managed code a sealed peer of a Java tooltip action that derives from ElementBoundAction.
 * It carries the Java constants as compile-time values and has no public constructor, so instances
 * come only from existing Java objects.
 */
using System;
using Android.Runtime;
using MelraRix.Actions;
using Java.Interop;

namespace MelraRix.Views.Custom
{
    [Register("sdk/insert/io/views/custom/TooltipAction", DoNotGenerateAcw = true)]
    public sealed class TooltipAction : ElementBoundAction
    {
        [Register("DEFAULT_STROKE_WIDTH")]
        public const string DefaultStrokeWidth = "1.3f";

        [Register("WIDGET_NAME")]
        public const string WidgetName = "melrarix.Tooltip";

        [Register("TOOLTIP_MAX_WIDTH")]
        public const int TooltipMaxWidth = 280;

        /// <summary>
        /// Used only to resolve this type's Java class and managed peer type for the overrides
        /// below.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/views/custom/TooltipAction", typeof(TooltipAction));

        internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        public override JniPeerMembers JniPeerMembers => _members;

        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected override Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Internal, so only the runtime or this assembly wraps existing Java references; sealed
        /// prevents managed subclasses.
        /// </summary>
        internal TooltipAction(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
