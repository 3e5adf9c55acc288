/*
 * Wraps one arbitrary payload object; Data is set only by the constructor.
 */
using System;

namespace GFramework
{
	public class GEventArgs : EventArgs
	{
		public GEventArgs(object data)
		{
			Data = data;
		}

		public object Data { get; private set; }
	}
}
