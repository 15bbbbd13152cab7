// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>An item stack lying in the world, and who may pick it up (OwnerId, -1: anyone). Its model is made by createMesh.</summary>
public class EntityItem : Entity
{
	public ItemStack itemStack;
	public int OwnerId = -1;
	public float lifetime;
	/// <summary>The stack the model was last made for.</summary>
	public ItemStack lastCachedItemStack = ItemStack.Empty;
	public GameObject meshGameObject;
	public Transform itemTransform;
	public ItemWorldData itemWorldData;
	public bool bMeshCreated;
	public Renderer[] meshRenderers;

	public ItemClass itemClass => itemStack?.itemValue.ItemClass;

	/// <summary>Makes the item's model under the entity.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void createMesh()
	{
		itemTransform = itemClass.CloneModel(world, itemStack.itemValue, Vector3.zero, transform, BlockShape.MeshPurpose.World);
		meshGameObject = itemTransform.gameObject;
		bMeshCreated = true;
	}

	/// <summary>Shows or hides the model by distance; only draws.</summary>
	public void VisiblityCheck(float _distanceSqr, bool _masterIsZooming)
	{
	}

	/// <summary>Whether it can be picked up now (it lies on the ground).</summary>
	public bool CanCollect() => onGround;
}
