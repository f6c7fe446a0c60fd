// Stand-in for DOTween's TweenCallback delegate (outside code).
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
