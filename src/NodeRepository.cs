/*
 * Indexes nodes by Name. Adding a duplicate name throws, and looking up an unknown name throws.
 */
using System.Collections.Generic;
using Game.Railroad;

namespace Game
{
	public class NodeRepository
	{
		private readonly Dictionary<string, Node> nodes = new Dictionary<string, Node>();

		public void AddNode(Node node)
		{
			nodes.Add(node.Name, node);
		}

		public Node GetNodeByName(string name)
		{
			return nodes[name];
		}
	}
}
