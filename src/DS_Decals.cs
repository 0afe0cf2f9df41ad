/*
 * Subclasses the decal system's projector, group, decals and mesh renderer types, for both plain
 * and skinned meshes. The two Decals subclasses override the renderer factory so that each adds
 * its matching DS_ renderer component to the given object.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_DecalProjector : DecalProjectorComponent
{
}

public class DS_DecalProjectorGroup : DecalProjectorGroup
{
}

public class DS_Decals : Decals
{
	protected override DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
	{
		return a_GameObject.AddComponent<DS_DecalsMeshRenderer>();
	}
}

public class DS_DecalsMeshRenderer : DecalsMeshRenderer
{
}

public class DS_SkinnedDecalProjector : SkinnedDecalProjectorComponent
{
}

public class DS_SkinnedDecalProjectorGroup : SkinnedDecalProjectorGroup
{
}

public class DS_SkinnedDecals : SkinnedDecals
{
	protected override SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
	{
		return a_GameObject.AddComponent<DS_SkinnedDecalsMeshRenderer>();
	}
}

public class DS_SkinnedDecalsMeshRenderer : SkinnedDecalsMeshRenderer
{
}
