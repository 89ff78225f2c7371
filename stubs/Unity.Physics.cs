// Stand-in for Unity's colliders and mouse messages (not real physics): a click on an active object
// with an enabled collider sends it OnMouseDown, OnMouseUpAsButton and OnMouseUp, as Unity's mouse
// events do for the collider under the pointer.
namespace UnityEngine
{
	public partial class Collider : Behaviour { }
	public partial class BoxCollider : Collider { }
	public partial class Collider2D : Behaviour { }
	public partial class BoxCollider2D : Collider2D { }

	public static partial class Engine
	{
		static bool MouseClick(GameObject go)
		{
			if (!go.activeInHierarchy) return false;
			bool hit = false;
			foreach (var c in go.components) hit |= (c is Collider || c is Collider2D) && ((Behaviour)c).enabled;
			if (!hit) return false;
			foreach (var m in new[] { "OnMouseDown", "OnMouseUpAsButton", "OnMouseUp" }) go.SendMessage(m);
			return true;
		}
	}
}
