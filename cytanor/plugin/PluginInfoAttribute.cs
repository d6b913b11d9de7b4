using System;

namespace cytanor.plugin
{
	/// <summary>
	/// The attribute form of the PluginInfo annotation, carried by built-in plugin classes and read
	/// back through Class.getAnnotation (it is itself the annotation instance). The values come
	/// either as named arguments ([PluginInfo(id = "x", version = "1")]) or as IKVM's raw array: tag
	/// 64, the annotation's type descriptor, then element name and value pairs. Elements not given
	/// are "" except id, version and group, which are null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class PluginInfoAttribute : Attribute, PluginInfo
	{
		public string id { get; set; }
		public string dependencies { get; set; } = "";
		public string optionalDependencies { get; set; } = "";
		public string initAfter { get; set; } = "";
		public string external { get; set; } = "";
		public string @internal { get; set; } = "";
		public string packages { get; set; } = "";
		public string version { get; set; }
		public string description { get; set; } = "";
		public string description_de { get; set; } = "";
		public string flags { get; set; } = "";
		public string group { get; set; }
		public string icon { get; set; } = "";
		public string permissions { get; set; } = "";

		public PluginInfoAttribute()
		{
		}

		public PluginInfoAttribute(object[] definition)
		{
			for (int i = 2; i + 1 < definition.Length; i += 2)
			{
				string value = (string)definition[i + 1];
				switch ((string)definition[i])
				{
					case "id": id = value; break;
					case "dependencies": dependencies = value; break;
					case "optionalDependencies": optionalDependencies = value; break;
					case "initAfter": initAfter = value; break;
					case "external": external = value; break;
					case "internal": @internal = value; break;
					case "packages": packages = value; break;
					case "version": version = value; break;
					case "description": description = value; break;
					case "description_de": description_de = value; break;
					case "flags": flags = value; break;
					case "group": group = value; break;
					case "icon": icon = value; break;
					case "permissions": permissions = value; break;
				}
			}
		}

		string PluginInfo.id() => id;
		string PluginInfo.dependencies() => dependencies;
		string PluginInfo.optionalDependencies() => optionalDependencies;
		string PluginInfo.initAfter() => initAfter;
		string PluginInfo.external() => external;
		string PluginInfo.@internal() => @internal;
		string PluginInfo.packages() => packages;
		string PluginInfo.version() => version;
		string PluginInfo.description() => description;
		string PluginInfo.description_de() => description_de;
		string PluginInfo.flags() => flags;
		string PluginInfo.group() => group;
		string PluginInfo.icon() => icon;
		string PluginInfo.permissions() => permissions;

		public global::java.lang.Class annotationType()
		{
			return global::ikvm.@internal.ClassLiteral<PluginInfo>.Value;
		}
	}
}
