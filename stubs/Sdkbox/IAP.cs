// Stand-in for Sdkbox's store plug-in (the billing service, outside code): it answers unpaid. Nothing here makes a
// purchase succeed. Each answer comes on a later frame than the call, to whatever the scene wires it to.
using System;
using UnityEngine;

namespace Sdkbox
{
	public struct Product
	{
		public string name;
	}

	public class IAP : MonoBehaviour
	{
		public Action<Product, string> onFailure;
		public Action<bool, string> onRestoreComplete;
		Action answers;

		public void purchase(string name, string payload)
		{
			answers += () => onFailure?.Invoke(new Product { name = name }, "unpaid: the store stand-in takes no payment");
		}

		public void restore()
		{
			answers += () => onRestoreComplete?.Invoke(true, "nothing to restore");
		}

		void Update()
		{
			Action due = answers;
			answers = null;
			due?.Invoke();
		}
	}
}
