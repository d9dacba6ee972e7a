/*
 * Relays two animation-complete events as messages broadcast to this object and its children.
 */
using UnityEngine;
using System;

[Serializable]
public class TeleportAnimEvents : MonoBehaviour
{
	
	
		public TeleportAnimEvents()
		{
		}
	
		public void OnTeleport1AnimComplete()
		{


				BroadcastMessage("TeleportMove");
		
		}
	
		public void OnTeleport2AnimComplete()
		{

				BroadcastMessage("TeleportComplete");
		}
	
		public void Main()
		{
		}
	
}
