using System;
using System.Collections.Generic;

using UnityEngine;

namespace DigitalRuby.WeatherMaker
{
    /// <summary>
    /// Transitions one float field of a target object from StartValue to EndValue.
    /// </summary>
    [Serializable]
    public class WeatherMakerPropertyTransition
    {
        /// <summary>
        /// Object that holds the field, e.g. a component
        /// </summary>
        [SerializeField]
        [Tooltip("Target object")]
        public UnityEngine.Object Target;

        /// <summary>
        /// Name of the float field on Target
        /// </summary>
        [SerializeField]
        [Tooltip("Field name")]
        public string FieldName;

        /// <summary>
        /// Value at 0 percent
        /// </summary>
        [SerializeField]
        [Tooltip("Start value")]
        public float StartValue;

        /// <summary>
        /// Value at 100 percent
        /// </summary>
        [SerializeField]
        [Tooltip("End value")]
        public float EndValue;

        /// <summary>
        /// Set the field to the value at the elapsed percent
        /// </summary>
        /// <param name="elapsedPercent">Elapsed percent, between 0 and 1</param>
        public void Update(float elapsedPercent)
        {
            Target.GetType().GetField(FieldName).SetValue(Target, Mathf.Lerp(StartValue, EndValue, elapsedPercent));
        }
    }

    /// <summary>
    /// Serializable so Unity stores Title and Transitions with the component or asset that holds
    /// the group.
    /// </summary>
    [Serializable]
    public class WeatherMakerPropertyTransitionGroup
    {
        /// <summary>
        /// Name for the group
        /// </summary>
        [SerializeField]
        public string Title;

        /// <summary>
        /// List of property transitions for this group
        /// </summary>
        [SerializeField]
        public List<WeatherMakerPropertyTransition> Transitions;
    }

    /// <summary>
    /// Pairs a transition group with its weight, so several groups can compete for the same values.
    /// </summary>
    [Serializable]
    public class WeatherMakerTransitionGroupWeight
    {
        /// <summary>
        /// Weight of the group - higher numbers mean this group takes priority over other groups when they are transitioning to new values
        /// </summary>
        [SerializeField]
        [Range(0, 100)]
        [Tooltip("Transition weight")]
        public int Weight;

        /// <summary>
        /// The transition group
        /// </summary>
        [SerializeField]
        [Tooltip("Transition group")]
        public WeatherMakerPropertyTransitionGroup TransitionGroup;

        /// <summary>
        /// Optional custom updater instead of the default property transition updater - this will be updated after all property transitions have been updated
        /// </summary>
        [NonSerialized]
        [HideInInspector]
        public System.Action<float> CustomUpdater;

        /// <summary>
        /// Optional list of field names that will be set by the target property in this group. The key is the field name.
        /// </summary>
        [NonSerialized]
        [HideInInspector]
        public readonly HashSet<string> FieldNames = new HashSet<string>();

        /// <summary>
        /// Update the transformations
        /// </summary>
        /// <param name="elapsedPercent">Elapsed percent, between 0 and 1</param>
        public void Update(float elapsedPercent)
        {
            // TransitionGroup and its Transitions list must be non-null here, or this throws.
            // Transitions update in list order.
            foreach (WeatherMakerPropertyTransition transition in TransitionGroup.Transitions)
            {
                transition.Update(elapsedPercent);
            }

            // Runs after every transition in the group, so it sees the values they set this frame.
            if (CustomUpdater != null)
            {
                CustomUpdater(elapsedPercent);
            }
        }
    }
}
