using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Subclasses receive the whole data list on every Setup, not just their own item.
/// </summary>
public abstract class PooledScrollRectElement<T> : MonoBehaviour
{
    /// <summary>
    ///does whatever needs to be done to setup this element, where data is a list of all data 
	/// </summary>
	/// <param name='placement'>
	/// which placement .
	/// </param>
	/// <param name='allData'>
	/// all data.
	/// </param>	
	public abstract void Setup(int placement, List<T> allData);
}
