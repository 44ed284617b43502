// Stand-in for UnityEngine's renderers, materials, sprites, audio, Animator, ParticleSystem and Gizmos (Unity engine is
// absent): nothing is drawn or played; each component records what it is told (Animator.playedState is a stand-in extra
// holding the last state given to Play; Animator.startEvents, another, names the animation events at the start of its
// entry clip: they are sent to its GameObject each time it starts playing, i.e. becomes active and
// enabled). Renderer.material(s) instantiate the renderer's materials on first access.
using System;

namespace UnityEngine
{
	public class Material : Object
	{
		[SerializeField] Color m_Color = Color.white;
		public Material() { }
		public Material(Material _Source) { name = _Source.name.EndsWith(" (Instance)") ? _Source.name : _Source.name + " (Instance)"; m_Color = _Source.m_Color; }
		public Color color { get => m_Color; set => m_Color = value; }
	}

	public class Sprite : Object { }
	public class AnimationClip : Object { }

	public class Renderer : Component
	{
		bool m_Enabled = true, m_Instanced;
		Material[] m_Materials = new Material[0];
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }

		public Material material
		{
			get => Instances()[0];
			set { var a = Instances(); a[0] = value; }
		}

		public Material[] materials
		{
			get => (Material[])Instances().Clone();
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_Instanced = false; }
		}

		Material[] Instances()
		{
			if (!m_Instanced || m_Materials.Length == 0)
			{
				var a = new Material[Math.Max(1, m_Materials.Length)];
				for (int i = 0; i < a.Length; i++)
					a[i] = i < m_Materials.Length && m_Materials[i] != null ? new Material(m_Materials[i]) : new Material();
				m_Materials = a;
				m_Instanced = true;
			}
			return m_Materials;
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public void Clear() { } }
	public class SpriteMask : Renderer
	{
		Sprite m_Sprite;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
	}

	public class AudioSource : Behaviour
	{
		bool m_IsPlaying;
		public bool isPlaying => m_IsPlaying;
		/// <summary>
		/// isPlaying stays true until Stop here. Unity also needs a clip and clears isPlaying when
		/// the clip finishes.
		/// </summary>
		public void Play() => m_IsPlaying = true;
		public void Stop() => m_IsPlaying = false;
	}

	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
	public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }

	public class Animator : Behaviour
	{
		float m_Speed = 1f;
		AnimatorUpdateMode m_UpdateMode;
		AnimatorCullingMode m_CullingMode;
		string m_PlayedState;
		public float speed { get => m_Speed; set => m_Speed = value; }
		public AnimatorUpdateMode updateMode { get => m_UpdateMode; set => m_UpdateMode = value; }
		public AnimatorCullingMode cullingMode { get => m_CullingMode; set => m_CullingMode = value; }
		public string playedState => m_PlayedState;
		public void Play(string _StateName) => m_PlayedState = _StateName;
		public string[] startEvents;
		bool m_Playing;
		static readonly System.Collections.Generic.List<Animator> s_All = new System.Collections.Generic.List<Animator>();
		static Animator() { StandIn.Loop.OnFrame += Tick; }
		public Animator() { s_All.Add(this); }
		static void Tick()
		{
			s_All.RemoveAll(a => a.m_Destroyed || a.m_GameObject != null && a.m_GameObject.m_Asset);
			foreach (Animator a in s_All.ToArray())
			{
				bool was = a.m_Playing;
				a.m_Playing = a.isActiveAndEnabled;
				if (a.m_Playing && !was && a.startEvents != null)
					foreach (string e in a.startEvents)
						a.gameObject.SendMessage(e, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
	public enum ParticleSystemGradientMode { Color, Gradient, TwoColors, TwoGradients, RandomColor }

	public class ParticleSystem : Component
	{
		bool m_IsPlaying, m_Emitting = true;
		MinMaxCurve m_Rate;
		MinMaxGradient m_StartColor = new MinMaxGradient { color = Color.white };

		public bool isPlaying => m_IsPlaying;
		public void Play(bool _WithChildren = true) => Set(true, _WithChildren);
		public void Pause(bool _WithChildren = true) => Set(false, _WithChildren);
		public void Stop(bool _WithChildren = true, ParticleSystemStopBehavior _Behavior = ParticleSystemStopBehavior.StopEmitting) => Set(false, _WithChildren);
		void Set(bool _Playing, bool _WithChildren)
		{
			m_IsPlaying = _Playing;
			if (_WithChildren) foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) ps.m_IsPlaying = _Playing;
		}

		public EmissionModule emission => new EmissionModule(this);
		public MainModule main => new MainModule(this);

		public struct EmissionModule
		{
			readonly ParticleSystem m_System;
			internal EmissionModule(ParticleSystem _System) { m_System = _System; }
			public bool enabled { get => m_System.m_Emitting; set => m_System.m_Emitting = value; }
			public MinMaxCurve rate { get => m_System.m_Rate; set => m_System.m_Rate = value; }
		}

		public struct MainModule
		{
			readonly ParticleSystem m_System;
			internal MainModule(ParticleSystem _System) { m_System = _System; }
			public MinMaxGradient startColor { get => m_System.m_StartColor; set => m_System.m_StartColor = value; }
		}

		public struct MinMaxCurve { public float constantMax; }
		public struct MinMaxGradient { public ParticleSystemGradientMode mode; public Color color; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireCube(Vector3 _Center, Vector3 _Size) { }
	}

	public struct LayerMask
	{
		public int value;
	}
}
