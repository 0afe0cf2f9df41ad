// Stand-in for the decal system asset (Edelweiss.DecalSystem): the base classes the game's DS_
// components derive from. Decals and SkinnedDecals make their mesh renderer on a child object when
// they start, through the protected hooks a subclass overrides, and keep it. No decal meshes are
// projected.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
	public class DecalProjectorComponent : MonoBehaviour { }
	public class DecalProjectorGroup : MonoBehaviour { }
	public class DecalsMeshRenderer : MonoBehaviour { }
	public class SkinnedDecalProjectorComponent : MonoBehaviour { }
	public class SkinnedDecalProjectorGroup : MonoBehaviour { }
	public class SkinnedDecalsMeshRenderer : MonoBehaviour { }

	public class Decals : MonoBehaviour
	{
		public DecalsMeshRenderer MeshRendererComponent { get; private set; }

		void Start()
		{
			GameObject child = new GameObject("Decals Mesh Renderer");
			child.transform.parent = transform;
			MeshRendererComponent = AddDecalsMeshRendererComponentToGameObject(child);
		}

		protected virtual DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
		{
			return a_GameObject.AddComponent<DecalsMeshRenderer>();
		}
	}

	public class SkinnedDecals : MonoBehaviour
	{
		public SkinnedDecalsMeshRenderer MeshRendererComponent { get; private set; }

		void Start()
		{
			GameObject child = new GameObject("Skinned Decals Mesh Renderer");
			child.transform.parent = transform;
			MeshRendererComponent = AddSkinnedDecalsMeshRendererComponentToGameObject(child);
		}

		protected virtual SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
		{
			return a_GameObject.AddComponent<SkinnedDecalsMeshRenderer>();
		}
	}
}
