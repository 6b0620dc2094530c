using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of pre-made inactive copies. Each element sits in exactly one of the two lists and is
/// active only while taken.
/// </summary>
public class Container<T> where T: Component{
	private List<T> ElementsInUse = new List<T>();
	private List<T> ElementsOutOfUse = new List<T>();
	public Container(){
	}
	public void AddElement(T element, int numberOfElements){
		GameObject obj;
		for(int i = 0; i < numberOfElements; i++){
			//обязательно нужно создать новый объект, потому что по другому будет ссылка на префаб
			obj = Object.Instantiate(element.gameObject) as GameObject;
			obj.SetActive(false);
			ElementsOutOfUse.Add(obj.GetComponent<T>());//добавляется в список свободных элементов
		}
	}
	public T TakeFreeElement(){
		// Returns null when no copy is free. The pool never grows by itself.
		if(ElementsOutOfUse.Count == 0){
			return null;
		}
		T elem = ElementsOutOfUse[0];
		ElementsOutOfUse.Remove(elem);
		ElementsInUse.Add(elem);
		elem.gameObject.SetActive(true);
		return elem;
	}
	/// <summary>
	/// Deactivates the element so TakeFreeElement can hand it out again.
	/// </summary>
	public void ReturnElement(T element){
		ElementsInUse.Remove(element);
		ElementsOutOfUse.Add(element);
		element.gameObject.SetActive(false);
	}
}
