/*
 * Exposes string marks keyed by integer.
 */
using System;
using System.Collections.Generic;

namespace Ralsalia.JALRENIX
{
	public interface ISyncmarks
	{
		Dictionary<int, String> Marks { get; }
	}

}
