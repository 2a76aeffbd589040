/*
 * Moves the alpha of the attached GUI texture toward _maxFade or _minFade at a fixed rate per
 * second, once FadeOut or FadeIn starts a fade.
 */
using UnityEngine;

namespace GGJ {
	[RequireComponent(typeof(GUITexture))]
	public class Fader : MonoBehaviour {
		[SerializeField]
		private float _minFade;
		[SerializeField]
		private float _maxFade = 1;
		[SerializeField]
		private float _fadePerSeconds = 1;

		private bool _isFading;
		private float _fadeDirection = 1;
		private float _alpha;

		public bool isFading {
			get { return _isFading; }
		}

		public void FadeIn() {
			// A negative direction lowers alpha toward _minFade, so the texture becomes more
			// transparent.
			_fadeDirection = -1;
			_isFading = true;
		}

		public void FadeOut() {
			_fadeDirection = 1;
			_isFading = true;
		}

		private void Update() {
			if(_isFading == false) {
				return;
			}

			Color color = guiTexture.color;
			color.a += (_fadeDirection * _fadePerSeconds * Time.deltaTime);
			
			// The fade stops only once alpha reaches or passes a bound, and alpha is then clamped
			// to it; with _fadePerSeconds 1 and 0.02 s frames, going from 0 to 1 takes 50 frames.
			if(_fadeDirection > 0 && color.a >= _maxFade) {
				color.a = _maxFade;
				_isFading = false;
			} else if(_fadeDirection < 0 && color.a <= _minFade) {
				color.a = _minFade;
				_isFading = false;
			}

			guiTexture.color = color;
		}
	}
}
