/*
 * Extension helpers that list every node of a tree view collection and test for a substring with a
 * chosen comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Windows.Forms;

namespace MSProjectCore
{
 	public static class SOExtension
    {
 		// yay recurrsion!
 		public static IEnumerable<TreeNode> FlattenTree(this TreeNodeCollection coll)
        {
 			// Top-level nodes come first, then each node's descendants in turn.
 			return coll.Cast<TreeNode>()
 				.Concat(coll.Cast<TreeNode>()
 				.SelectMany(x => FlattenTree(x.Nodes)));
 		}
 
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            // A null source gives false, because the lifted comparison of null with 0 is false.
            return source?.IndexOf(toCheck, comp) >= 0;
        }
 	}
}
