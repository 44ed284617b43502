// The prefabs of the game (assets, outside the scene), registered under their Resources paths.
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static SceneKit;

public static class Prefabs
{
	public static void Register()
	{
		// Each prefab is built inside the prefab scope and registered under the path the scene
		// code loads it by.
		using (World.PrefabScope())
		{
			Assets.RegisterPrefab("Prefabs/PlayerSkin", Skin("PlayerSkin", null).gameObject);
			GameObject _BallSkin = Obj("BallSkin", null, typeof(BallSkin));
			Obj("Trail", _BallSkin.transform, typeof(TrailRenderer));
			Assets.RegisterPrefab("Prefabs/BallSkin", _BallSkin);
			Assets.RegisterPrefab("Prefabs/Pitch", Obj("Pitch", null, typeof(Pitch), typeof(MeshRenderer)));
			// FxCollision and Ragdoll are registered before Player, because Player's builder loads
			// both by path.
			Assets.RegisterPrefab("Prefabs/FxCollision", Fx("FxCollision"));
			Assets.RegisterPrefab("Prefabs/ShockWave", Fx("ShockWave"));
			Assets.RegisterPrefab("Prefabs/ActionDelay", ActionDelay());
			Assets.RegisterPrefab("Prefabs/Ragdoll", Puppet("Ragdoll", null, CharacterSkinType.RagDoll, typeof(RagDoll)).gameObject);
			Assets.RegisterPrefab("Prefabs/Player", Player());
		}
	}

	/// <summary>A skin model: CharacterSkin and Animator on the root, the mesh (two material slots) and the body
	/// (BoxCollider, Rigidbody) below it.</summary>
	public static CharacterSkin Skin(string _Name, Transform _Parent)
	{
		CharacterSkin _Skin = Obj(_Name, _Parent, typeof(CharacterSkin), typeof(Animator)).GetComponent<CharacterSkin>();
		// Index 1 selects the second of the mesh's two material slots.
		_Skin.m_MaterialIndex = 1;
		_Skin.GetComponent<Animator>().startEvents = new[] { "OnAnimatorInitialized" };
		Material _Material = Resources.Load<Material>("Materials/Skin");
		Add<SkinnedMeshRenderer>("Mesh", _Skin.transform).materials = new[] { _Material, _Material };
		GameObject _Body = Obj("Body", _Skin.transform, typeof(BoxCollider), typeof(Rigidbody));
		// The box is 8 wide, 16 tall and 6 deep. Its centre is raised 8, so it rests on the skin's
		// origin. It starts disabled and kinematic.
		_Body.GetComponent<BoxCollider>().size = new Vector3(8, 16, 6);
		_Body.GetComponent<BoxCollider>().center = Vector3.up * 8;
		_Body.GetComponent<BoxCollider>().enabled = false;
		_Body.GetComponent<Rigidbody>().isKinematic = true;
		return _Skin;
	}

	/// <summary>A CharacterSkinController of the given use, holding a first skin (replaced on InitializeCharacterSkin).</summary>
	public static CharacterSkinController Puppet(string _Name, Transform _Parent, CharacterSkinType _Type, params System.Type[] _Components)
	{
		// Extra component types go on the puppet's own object, such as RagDoll for the ragdoll
		// prefab.
		CharacterSkinController _Puppet = Obj(_Name, _Parent, _Components).AddComponent<CharacterSkinController>();
		Set(_Puppet, "m_SkinType", _Type);
		_Puppet.m_CharacterSkin = Skin("PlayerSkin", _Puppet.transform);
		return _Puppet;
	}

	private static GameObject Fx(string _Name)
	{
		GameObject _Fx = Obj(_Name, null, typeof(ParticleSystem), typeof(SelfDestroy));
		// Each effect instance removes itself after one second.
		_Fx.GetComponent<SelfDestroy>().m_Delay = 1f;
		return _Fx;
	}

	/// <summary>ActionDelay with its skip button; the listener targets the ActionDelay, so each clone's button skips its own delay.</summary>
	private static GameObject ActionDelay()
	{
		ActionDelay _Delay = Obj("ActionDelay", null).AddComponent<ActionDelay>();
		Add<Button>("SkipDelayer", _Delay.transform).onClick.AddListener(_Delay.SkipDelayer);
		return _Delay.gameObject;
	}

	private static GameObject Player()
	{
		// PhysicBody brings its SphereCollider ([RequireComponent]).
		GameObject _Root = Obj("Player", null, typeof(Player), typeof(PhysicBody), typeof(Rigidbody), typeof(MoveSystem),
			typeof(DodgeDetector), typeof(AnimatorController), typeof(PlayerFxController));
		SphereCollider _Collider = _Root.GetComponent<SphereCollider>();
		// The sphere has radius 7 and its centre sits 9 up. The label floats 25 up, and the ball
		// is held at (0, 10, 8), 8 units ahead on local z.
		_Collider.radius = 7;
		_Collider.center = Vector3.up * 9;
		_Root.GetComponent<Rigidbody>().isKinematic = true;
		Set(_Root.GetComponent<MoveSystem>(), "m_RagdollPrefab", Resources.Load<GameObject>("Prefabs/Ragdoll"));
		// Dodges are detected within 30 units.
		Set(_Root.GetComponent<DodgeDetector>(), "m_DetectionDistance", 30f);
		PlayerFxController _Fx = _Root.GetComponent<PlayerFxController>();
		Set(_Fx, "m_FxCollision", Resources.Load<GameObject>("Prefabs/FxCollision"));
		Fill(_Fx);
		Puppet("Skin", _Root.transform, CharacterSkinType.InGame);
		GameObject _Label = Obj("Label", _Root.transform, typeof(PlayerLabel), typeof(TextMeshPro));
		_Label.transform.localPosition = Vector3.up * 25;
		Add<SpriteMask>("Mask", _Label.transform).sprite = Resources.Load<Sprite>("Sprites/LabelMask");
		Transform _BallPosition = Obj("BallPosition", _Root.transform).transform;
		_BallPosition.localPosition = new Vector3(0, 10, 8);
		_Root.GetComponent<Player>().m_BallPosition = _BallPosition;
		return _Root;
	}
}
