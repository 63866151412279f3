// Stand-in for the Unity engine's API (UnityEngine): AnimationCurve and Keyframe, evaluated as the
// engine does (cubic Hermite between keys, clamped outside them).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        [SerializeField] private float _time;
        [SerializeField] private float _value;
        [SerializeField] private float _inTangent;
        [SerializeField] private float _outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            _time = time;
            _value = value;
            _inTangent = inTangent;
            _outTangent = outTangent;
        }

        /// <summary>
        /// In Unity, a Keyframe's time, value and tangents can be set. This stub only lets them be
        /// read.
        /// </summary>
        public float time { get { return _time; } }
        public float value { get { return _value; } }
        public float inTangent { get { return _inTangent; } }
        public float outTangent { get { return _outTangent; } }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private List<Keyframe> _keys = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            _keys = new List<Keyframe>(keys ?? new Keyframe[0]);
            _keys.Sort((a, b) => a.time.CompareTo(b.time));
        }

        public float Evaluate(float time)
        {
            if (_keys.Count == 0)
            {
                return 0f;
            }
            if (time <= _keys[0].time)
            {
                return _keys[0].value;
            }
            if (time >= _keys[_keys.Count - 1].time)
            {
                return _keys[_keys.Count - 1].value;
            }
            int i = 1;
            while (_keys[i].time < time)
            {
                i++;
            }
            Keyframe k0 = _keys[i - 1], k1 = _keys[i];
            float dt = k1.time - k0.time;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
            {
                return k0.value;
            }
            float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
                + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
        }
    }
}
