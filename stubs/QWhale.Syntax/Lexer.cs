// Stand-in for QWhale.Syntax (the code editor's lexers and parsers): a lexer keeps the namespaces, types and objects
// registered with it; it colours nothing (highlighting is rendering, left out).
using System;
using System.Collections.Generic;

namespace QWhale.Syntax
{
	public abstract class Lexer
	{
	}
}

namespace QWhale.Syntax.Parsers
{
	public class VbMethodParser : QWhale.Syntax.Lexer
	{
		private readonly List<string> namespaces = new List<string>();
		private readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		private readonly Dictionary<string, object> objects = new Dictionary<string, object>();

		public void RegisterNamespace(string name)
		{
			if (!namespaces.Contains(name))
				namespaces.Add(name);
		}

		/// <summary>replace: a type already registered under the name gives way to this one.</summary>
		public void RegisterType(string name, Type type, bool replace)
		{
			if (replace || !types.ContainsKey(name))
				types[name] = type;
		}

		public void RegisterObject(string name, object obj)
		{
			objects[name] = obj;
		}
	}
}
