using Xamarin.Forms;

namespace BrideLor.Effects
{
    public class EntryLineColorEffect : RoutingEffect
    {
        /// <summary>
        /// The effect resolves as "BrideLor.EntryLineColorEffect", and platform effects must be
        /// exported under that group and name.
        /// </summary>
        public EntryLineColorEffect() : base($"{nameof(BrideLor)}.{nameof(EntryLineColorEffect)}")
        {

        }
    }
}
