/*
 * Keeps a float clamped between two bounds and raises serializable float events whenever it is
 * changed, plus extra events when a bound is reached.
 */
using UnityEngine;
using UnityEngine.Events;

namespace PickupRenderer
{
    /// <summary>
    /// A generic counter class with events.
    /// </summary>
    public class AdvancedCounter : MonoBehaviour
    {
        public CounterEvent onValueChanged = new CounterEvent();
        public CounterEvent onMinValue = new CounterEvent();
        public CounterEvent onMaxValue = new CounterEvent();
        public float value;
        public float minValue;
        public float maxValue;

        public void IncrementValue(float count)
        {
            // Negative counts decrement; e.g. value 9, count 5 and max 10 clamp to 10, then
            // onValueChanged and onMaxValue both fire with 10.
            value = Mathf.Clamp(value + count, minValue, maxValue);
            onValueChanged.Invoke(value);
            if (value == minValue) onMinValue.Invoke(value);
            if (value == maxValue) onMaxValue.Invoke(value);
        }

        [System.Serializable]
        public class CounterEvent : UnityEvent<float> { }
    }
}
