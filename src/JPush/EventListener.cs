/*
 * Holds a listener name, a target GameObject and a function name.
 */
using System;
using UnityEngine;

namespace JPush
{
	class EventListener
	{
		public string name;   		
		public GameObject listener; 	
		public String function;    
	}
}
