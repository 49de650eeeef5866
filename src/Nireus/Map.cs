using System.Collections.Generic;

namespace Nireus
{
	/** 映射表 */
	public class Map<K, V> : Dictionary<K, V>
	{
	}
}
