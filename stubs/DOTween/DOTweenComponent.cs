// Stand-in for DOTween's hidden DOTweenComponent (outside code): its Update advances all running tweens.
using UnityEngine;

namespace DG.Tweening
{
    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            Tweener.UpdateAll(Time.deltaTime);
        }
    }
}
