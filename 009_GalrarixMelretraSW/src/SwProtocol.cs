/*
 * Defines command messages whose CommandType code names the request: subclasses set the codes 1 to
 * 7 in turn, from initialising with load settings through opening files, starting, writing drawing
 * sizes or properties onto tree nodes, and taking screenshots.
 */
using System.Collections.Generic;

namespace Galrarix.Melretra.SW
{
	public class ICommand
	{

		/// <summary>
		/// The base value 0 matches no subclass shown, and each subclass overrides or reassigns it.
		/// </summary>
		public virtual int CommandType { get; set; } = 0;
	}

	/// <summary>
	/// 初始化SW对象
	/// </summary>
	public class InitCommand : ICommand
	{
		public override int CommandType { get; set; } = 1;

		public LoadConfig LoadConfig { get; set; } = null;
	}

	public class OpenCommand : ICommand
	{
		public override int CommandType { get; set; } = 2;
		public List<string> FilePath { get; set; } = null;
		public LoadConfig LoadConfig { get; set; } = null;
	}
	public class OpenSingleCommand : ICommand
	{
		public override int CommandType { get; set; } = 3;
		public string FilePath { get; set; } = null;
	}
	public class StartCommand : ICommand
	{
		public override int CommandType { get; set; } = 4;
	}
	public class WriteDrawSizeCommand : ICommand
	{
		public override int CommandType { get; set; } = 5;
		public string PropertyName { get; set; } = null;
		public PropType PropType { get; set; }
		public List<TreeModel> Nodes { get; set; } = null;

	}
	public class WritePropCommand : ICommand
	{
		public override int CommandType { get; set; } = 6;
		public string PropertyName { get; set; } = null;
		//选择的数据字典的值
		public string SelectValue { get; set; } = null;
		//输入的自定义值
		public string InputValue { get; set; } = null;
		public PropType PropType { get; set; }
		public List<TreeModel> Nodes { get; set; } = null;
	}
	public class ScreenShotCommand : ICommand
	{
		/// <summary>
		/// Unlike the other commands, code 7 is assigned in the constructor instead of by an
		/// override, so it is stored in the base class's property.
		/// </summary>
		public ScreenShotCommand()
		{
			CommandType = 7;
		}
		public List<string> Props { get; set; } = null;
		public LoadConfig LoadConfig { get; set; }
		public List<string> FilePath { get; set; }

	}
}
