/*
 * Applies a chosen sorting layer name and order to every Renderer on its object, at Awake and
 * whenever inspector values change, in edit mode as well.
 */
using UnityEngine;
[RequireComponent(typeof(Renderer))]
[ExecuteInEditMode]
public class SortingLayer : MonoBehaviour {
	
	[SortingLayerAttribute]
	[SerializeField]
	private string layerName = "Default";
	
	[SerializeField]
	private int orderInLayer ;
	
	private Renderer _renderer;
	
	void Awake(){
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}
	
	void OnValidate() {
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}
	
	public string LayerName {
		set{
			layerName = value;
			// Each setter stores the value and pushes it to all renderers on the object, not just
			// the first.
			foreach (Renderer renderer in GetComponents<Renderer>()) {
				renderer.sortingLayerName = layerName;
			}
		}
		get{
			return layerName;
		}
	}
	
	public int OrderInLayer {
		set{
			orderInLayer = value;
			foreach (Renderer renderer in GetComponents<Renderer>()) {
				renderer.sortingOrder = orderInLayer;
			}
			
		}
		get{
			return orderInLayer;
		}
	}

}
class SortingLayerAttribute : PropertyAttribute {

	
}
