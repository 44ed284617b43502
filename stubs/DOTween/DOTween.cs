// Stand-in for DOTween (DG.Tweening, a tween engine absent here): a small working tween runner for the members the game
// calls. Tweens start on their first update, move their value over time on the player loop (UpdateType.Normal: scaled
// time, or unscaled when SetUpdate(..., true)) or on DOTween.ManualUpdate (UpdateType.Manual), and are killed when complete
// or when their target is destroyed. A Sequence drives the tweens appended to it, whatever their own update settings.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>
	/// Only Normal and Manual exist here, while DOTween also has Late and Fixed update types.
	/// </summary>
	public enum UpdateType { Normal, Manual }

	/// <summary>
	/// Only three eases exist here, and Evaluate treats every value other than Linear and
	/// InOutElastic as OutQuad, while DOTween defines many more eases.
	/// </summary>
	public enum Ease { Linear, OutQuad, InOutElastic }

	public abstract class Tween
	{
		public bool active = true;
		public bool playedOnce;
		public float position;
		internal float delay, duration;
		internal bool completed, independent;
		internal UpdateType updateType;
		internal Ease ease = Ease.OutQuad;
		float m_DelayDone;

		internal void Update(float _Dt)
		{
			if (!active || completed) return;
			if (m_DelayDone < delay)
			{
				m_DelayDone += _Dt;
				if (m_DelayDone < delay) return;
				_Dt = m_DelayDone - delay;
			}
			Goto(position + _Dt);
		}

		internal void Goto(float _Position)
		{
			if (!active || completed) return;
			if (!Alive()) { active = false; return; }
			if (!playedOnce) { playedOnce = true; Startup(); }
			position = Math.Min(_Position, duration);
			Apply(duration <= 0f ? 1f : Evaluate(ease, position / duration));
			if (position >= duration) completed = true;
		}

		internal virtual bool Alive() => true;
		internal virtual void Startup() { }
		internal abstract void Apply(float _Progress);

		internal static float Evaluate(Ease _Ease, float _T)
		{
			switch (_Ease)
			{
				case Ease.Linear: return _T;
				case Ease.InOutElastic:
					if (_T <= 0f || _T >= 1f) return _T <= 0f ? 0f : 1f;
					const float p = 0.45f, s = p / 4f;
					float t = _T * 2f - 1f, w = (float)Math.Sin((t - s) * 2f * Math.PI / p);
					return t < 0f ? -0.5f * (float)Math.Pow(2, 10 * t) * w : 0.5f * (float)Math.Pow(2, -10 * t) * w + 1f;
				default: return _T * (2f - _T);
			}
		}
	}

	public class Tweener : Tween
	{
		readonly UnityEngine.Object m_Target;
		readonly Func<Action<float>> m_Start;
		Action<float> m_Set;

		internal Tweener(UnityEngine.Object _Target, float _Duration, Func<Action<float>> _Start)
		{
			m_Target = _Target;
			duration = _Duration;
			m_Start = _Start;
			DOTween.Add(this);
		}

		internal override bool Alive() => m_Target != null;
		internal override void Startup() => m_Set = m_Start();
		internal override void Apply(float _Progress) => m_Set(_Progress);
	}

	public sealed class Sequence : Tween
	{
		readonly List<KeyValuePair<float, Tween>> m_Items = new List<KeyValuePair<float, Tween>>();

		internal Sequence()
		{
			ease = Ease.Linear;
			DOTween.Add(this);
		}

		public Sequence Append(Tween _Tween)
		{
			DOTween.Remove(_Tween);
			m_Items.Add(new KeyValuePair<float, Tween>(duration, _Tween));
			duration += _Tween.delay + _Tween.duration;
			return this;
		}

		internal override void Apply(float _Progress)
		{
			float time = _Progress * duration;
			foreach (KeyValuePair<float, Tween> item in m_Items)
			{
				float local = time - item.Key - item.Value.delay;
				if (local >= 0f) item.Value.Goto(local);
			}
			if (position >= duration)
				foreach (KeyValuePair<float, Tween> item in m_Items) item.Value.active = false;
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> s_Tweens = new List<Tween>();
		/// <summary>
		/// Normal tweens advance when the loop raises OnFrame, which comes after Update, Invoke
		/// timers and coroutines and before LateUpdate, while DOTween runs its Normal tweens during
		/// Update.
		/// </summary>
		static readonly Action s_OnFrame = () => Run(UpdateType.Normal, Time.deltaTime, Time.unscaledDeltaTime);

		internal static void Add(Tween _Tween)
		{
			UnityEngine.StandIn.Loop.OnFrame -= s_OnFrame;
			UnityEngine.StandIn.Loop.OnFrame += s_OnFrame;
			s_Tweens.Add(_Tween);
		}

		internal static void Remove(Tween _Tween) => s_Tweens.Remove(_Tween);

		public static Sequence Sequence() => new Sequence();

		public static void ManualUpdate(float _DeltaTime, float _UnscaledDeltaTime) => Run(UpdateType.Manual, _DeltaTime, _UnscaledDeltaTime);

		static void Run(UpdateType _Type, float _DeltaTime, float _UnscaledDeltaTime)
		{
			foreach (Tween tween in s_Tweens.ToArray())
			{
				if (tween.updateType != _Type) continue;
				tween.Update(tween.independent ? _UnscaledDeltaTime : _DeltaTime);
				if (tween.completed) tween.active = false;
			}
			s_Tweens.RemoveAll(_T => !_T.active);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T _Tween, float _Delay) where T : Tween { _Tween.delay = _Delay; return _Tween; }

		public static T SetEase<T>(this T _Tween, Ease _Ease) where T : Tween { _Tween.ease = _Ease; return _Tween; }

		public static T SetUpdate<T>(this T _Tween, UpdateType _UpdateType, bool _IsIndependentUpdate) where T : Tween
		{
			_Tween.updateType = _UpdateType;
			_Tween.independent = _IsIndependentUpdate;
			return _Tween;
		}
	}

	public static class TweenExtensions
	{
		public static bool IsComplete(this Tween _Tween) => _Tween.completed;

		public static int CompletedLoops(this Tween _Tween) => _Tween.completed ? 1 : 0;
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform _Target, Vector3 _EndValue, float _Duration) =>
			new Tweener(_Target, _Duration, () =>
			{
				Vector3 start = _Target.localPosition;
				return _P => _Target.localPosition = start + (_EndValue - start) * _P;
			});

		public static Tweener DOMoveY(this Transform _Target, float _EndValue, float _Duration) =>
			new Tweener(_Target, _Duration, () =>
			{
				float start = _Target.position.y;
				return _P =>
				{
					Vector3 position = _Target.position;
					position.y = start + (_EndValue - start) * _P;
					_Target.position = position;
				};
			});

		public static Tweener DOFillAmount(this Image _Target, float _EndValue, float _Duration) =>
			new Tweener(_Target, _Duration, () =>
			{
				float start = _Target.fillAmount, end = Math.Clamp(_EndValue, 0f, 1f);
				return _P => _Target.fillAmount = start + (end - start) * _P;
			});
	}
}
