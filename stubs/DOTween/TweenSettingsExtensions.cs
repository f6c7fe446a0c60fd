// Stand-in for DOTween's TweenSettingsExtensions (outside code): OnComplete.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static Tweener OnComplete(this Tweener t, TweenCallback action)
        {
            t.onComplete = action;
            return t;
        }
    }
}
