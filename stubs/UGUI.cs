// Stand-in for the UGUI tween library: a tween moves its transform's position over its duration, no more.
using System;
using UnityEngine;

namespace UGUI
{
    public class UITweenPosition : MonoBehaviour
    {
        public Vector3 from;
        public Vector3 to;
        public float duration = 0.3f;
        protected bool mForward = true;
        protected float mTime = -1f;

        public void ResetToBeginning()
        {
            mTime = -1f;
            transform.localPosition = mForward ? from : to;
        }

        public void PlayForward()
        {
            mForward = true;
            mTime = 0f;
        }

        private void Update()
        {
            if (mTime < 0f) return;
            mTime += Time.unscaledDeltaTime;
            float t = Math.Min(1f, mTime / duration);
            transform.localPosition = Vector3.Lerp(from, to, mForward ? t : 1f - t);
            if (t >= 1f) mTime = -1f;
        }
    }

    public class PlayTween : UITweenPosition
    {
        public void Play(bool forward)
        {
            mForward = forward;
            mTime = 0f;
        }
    }
}
