/*
 * Carries an operation's outcome: a result kind, tree nodes, and optional error or success text.
 */
using System.Collections.Generic;

namespace Galrarix.Melretra.SW
{
	public class Result
	{
		public ResultType ResultType { get; set; }
		public List<TreeModel> Data { get; set; }
		public string ErrorMessage { get; set; } = null;
		public string SucccessMessage { get; set; } = null;
	}

}
