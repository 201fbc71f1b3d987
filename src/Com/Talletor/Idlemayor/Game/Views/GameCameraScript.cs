/*
 * Eases the main camera's orthographic size and position toward stored targets, and clamps the
 * position so the view stays inside a limit rectangle. The setters store targets, follow rates and
 * limits. UpdateCameraTargeting applies one easing step per call, so calling it repeatedly closes
 * the gap geometrically. InitializeCamera should run first so the targets start at the camera's
 * current state.
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Views
{
	public class GameCameraScript : MonoBehaviour
	{
		private Vector3 _CameraTargetPosition;
		private float _CameraTargetSize;

		private float _CameraPositionFollow;
		private float _CameraSizeFollow;

		private Rect _CameraLimits;
		private float _CameraMinSize;
		private float _CameraMaxSize;

		public Vector3 CameraPosition { get { return Camera.main.transform.position; } }
		public Vector3 CameraTargetPosition { get { return _CameraTargetPosition; } }
		public float CameraSize { get { return Camera.main.orthographicSize; } }
		public float CameraTargetSize { get { return _CameraTargetSize; } }
		public float CameraAspect { get { return Camera.main.aspect; } }

		public void InitializeCamera()
		{
			_CameraTargetPosition = Camera.main.transform.position;
			_CameraTargetSize = Camera.main.orthographicSize;
		}

		/// <summary>
		/// The follow rates are the fraction of the remaining gap closed per update. Both are 0
		/// until a follow setter runs, so the camera stays still until then.
		/// </summary>
		public void SetFastCameraFollow()
		{
			_CameraPositionFollow = 0.8f;
			_CameraSizeFollow = 0.3f;
		}

		public void SetSlowCameraFollow()
		{
			_CameraPositionFollow = 0.3f;
			_CameraSizeFollow = 0.1f;
		}

		public void SetCameraLimits(Rect limits)
		{
			_CameraLimits = limits;
		}

		public void SetZoomLimits(float minSize, float maxSize)
		{
			_CameraMinSize = minSize;
			_CameraMaxSize = maxSize;
		}

		public void SetTargetSize(float size)
		{
			// If min exceeds max, the result is max.
			_CameraTargetSize = Clamp(_CameraMinSize, size, _CameraMaxSize);
		}

		public void SetTargetSizeToMin()
		{
			// The size is not clamped here.
			_CameraTargetSize = _CameraMinSize;
		}

		public void SetTargetPosition(Vector3 targetPosition)
		{
			_CameraTargetPosition = targetPosition;
		}

		public void UpdateCameraTargeting()
		{
			// UPDATE CAMERA SIZE
			float currentSize = Camera.main.orthographicSize;
			currentSize += (_CameraTargetSize - currentSize) * _CameraSizeFollow;
			Camera.main.orthographicSize = currentSize;

            // SET CAMERA POSITION AND CLAMP TO LIMITS
            float viewheight = Camera.main.orthographicSize;
            // orthographicSize is half the view height, and multiplying by aspect gives half the
            // width. With size 5 and aspect 2, x stays between xMin + 10 and xMax - 10.
            float viewwidth = Camera.main.orthographicSize * Camera.main.aspect;
			Vector3 currentPosition = Camera.main.transform.position;
			// With current x 0, target 10 and follow 0.3, x becomes 3.
			currentPosition += (_CameraTargetPosition - currentPosition) * _CameraPositionFollow;
			currentPosition.x = Clamp(_CameraLimits.xMin + viewwidth, currentPosition.x, _CameraLimits.xMax - viewwidth);
			currentPosition.y = Clamp(_CameraLimits.yMin + viewheight, currentPosition.y, _CameraLimits.yMax - viewheight);
			Camera.main.transform.position = currentPosition;
		}

		/// <summary>
		/// Max is applied last, so a rectangle narrower than the view pins the value to max.
		/// </summary>
		private float Clamp(float min, float value, float max)
		{
			value = System.Math.Max(value, min);
			value = System.Math.Min(value, max);
			return value;
		}
	}
}
