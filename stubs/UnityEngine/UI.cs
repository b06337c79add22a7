// Stand-in for Unity's UI (UnityEngine.UI), not the engine: values only, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic { }

	public class RawImage : Graphic {
		public Rect uvRect = new Rect(0, 0, 1, 1);
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
	}

	public class Toggle : Selectable {
		public bool isOn;
	}

	// value stays within minValue..maxValue; a change calls onValueChanged.
	public class Slider : Selectable {
		public class SliderEvent {
			List<Action<float>> listeners = new List<Action<float>>();
			public void AddListener (Action<float> call) { listeners.Add(call); }
			internal void Invoke (float v) { foreach (Action<float> call in listeners) call(v); }
		}

		float min = 0, max = 1, current;
		/// <summary>
		/// Setting value never moves handleRect in this stub, unlike Unity, whose Slider
		/// repositions the handle's anchors whenever its value changes.
		/// </summary>
		public RectTransform handleRect;
		public SliderEvent onValueChanged = new SliderEvent();

		public float minValue { get { return min; } set { min = value; this.value = current; } }
		public float maxValue { get { return max; } set { max = value; this.value = current; } }
		public float value {
			get { return current; }
			set {
				float v = Math.Clamp(value, min, Math.Max(min, max));
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class CanvasScaler : Behaviour {
		public float scaleFactor = 1;
	}
}
