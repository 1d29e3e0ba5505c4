/*
 * Declares the contract ComData implements: reading an assembly tree, renaming its files, and
 * reading custom properties.
 */
using System.Collections.Generic;
namespace AssemTreeData.Interface
{
	/// <summary>
	/// Define selects document-level custom properties, and Configure selects those of the active
	/// configuration.
	/// </summary>
	public enum PropertyType
	{
		Define,
		Configure

	}
	public interface iComData
	{
		ComponentInfo[] assemblyData(string path);

		List<ModifyInfo> ModifyAssembly(ComponentInfo[] comp);

		List<string> assemblyProperty(string path, PropertyType ppType);

		List<string> assemblyProperty(ComponentInfo comp, PropertyType ppType);

		Dictionary<string, string> GetPropertyValue(ComponentInfo comp, List<string> lsProperty, PropertyType ppType);
		  
	}
}
