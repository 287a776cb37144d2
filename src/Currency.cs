/*
 * Three currency kinds, valued 0 to 2 in declared order.
 */
using UnityEngine;


public enum Currency{
	item,
	like,
	gem
};
