using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Specialized;
using Microsoft.CSharp;
using Microsoft.VisualBasic;

namespace Agilent.TMFramework.InternalUtils.CodeGen
{
	// ----------------------------------------------------------------------
	public class CodeDomUtils
	{
		static ICodeGenerator m_csCodeGenerator;
		static ICodeGenerator m_vbCodeGenerator;
		static Hashtable m_mCppKeywords;

		// ------------------------------------------------------------------
		private CodeDomUtils() {}

		// ------------------------------------------------------------------
		static CodeDomUtils()
		{
			CodeDomProvider codeProvider = new CSharpCodeProvider();
			m_csCodeGenerator = codeProvider.CreateGenerator();

			codeProvider = new VBCodeProvider();
			m_vbCodeGenerator = codeProvider.CreateGenerator();

			CreateMCppHashtable();
		}

		// ------------------------------------------------------------------
		public static bool IsValidNamespaceIdentifier(string namespaceName)
		{
			foreach (string id in namespaceName.Split('.') )
			{
				if ( ! IsValidIdentifier(id) )
					return false;
			}

			return true;
		}

		// ------------------------------------------------------------------
		public static bool IsValidIdentifier(string identifier)
		{
			return CodeDomUtils.IsValidIdentifier(identifier, false);
		}

		// ------------------------------------------------------------------
		public static bool IsValidIdentifier(string identifier, bool ignoreCase)
		{
			if ( (identifier == null) || (identifier.Length == 0) )
				return false;
			
			if (ignoreCase)
				identifier = identifier.ToLower();
			
			if ( ! CodeGenerator.IsValidLanguageIndependentIdentifier(identifier) )
				return false;

			if ( ! IsValidVBIdentifier(identifier) )
				return false;
			
			if ( ! IsValidCSharpIdentifier(identifier) )
				return false;
			
			if ( ! IsValidMCppIdentifier(identifier) )
				return false;
			
			return true;
		}

		// ------------------------------------------------------------------
		public static bool IsValidCSharpIdentifier(string identifier)
		{
			switch (identifier)
			{
				case "params":
				case "stackalloc":
					return false;
			}
			
			return m_csCodeGenerator.IsValidIdentifier(identifier);
		}

		// ------------------------------------------------------------------
		public static bool IsValidVBIdentifier(string identifier)
		{
			switch (identifier.ToLower())
			{
				case "andalso":
				case "cchar":
				case "let":
				case "variant":
				case "externalsource":
				case "region":
					return false;
			}

			return m_vbCodeGenerator.IsValidIdentifier(identifier);
		}

		// ------------------------------------------------------------------
		public static bool IsValidMCppIdentifier(string identifier)
		{
			// note that the VC6 keyword list might not be complete
			return !m_mCppKeywords.ContainsKey(identifier);
		}

		// ------------------------------------------------------------------
		private static void CreateMCppHashtable()
		{
			m_mCppKeywords = new Hashtable();
			m_mCppKeywords.Add("bool", null);
			m_mCppKeywords.Add("break", null);
			m_mCppKeywords.Add("case", null);
			m_mCppKeywords.Add("catch", null);
			m_mCppKeywords.Add("char", null);
			m_mCppKeywords.Add("class", null);
			m_mCppKeywords.Add("const", null);
			m_mCppKeywords.Add("constcast", null);
			m_mCppKeywords.Add("const_cast", null);
			m_mCppKeywords.Add("continue", null);
			m_mCppKeywords.Add("default", null);
			m_mCppKeywords.Add("delete", null);
			m_mCppKeywords.Add("deprecated", null);
			m_mCppKeywords.Add("dllexport", null);
			m_mCppKeywords.Add("dllimport", null);
			m_mCppKeywords.Add("do", null);
			m_mCppKeywords.Add("double", null);
			m_mCppKeywords.Add("dynamiccast", null);
			m_mCppKeywords.Add("dynamic_cast", null);
			m_mCppKeywords.Add("else", null);
			m_mCppKeywords.Add("enum", null);
			m_mCppKeywords.Add("explicit", null);
			m_mCppKeywords.Add("extern", null);
			m_mCppKeywords.Add("false", null);
			m_mCppKeywords.Add("float", null);
			m_mCppKeywords.Add("for", null);
			m_mCppKeywords.Add("friend", null);
			m_mCppKeywords.Add("goto", null);
			m_mCppKeywords.Add("if", null);
			m_mCppKeywords.Add("inline", null);
			m_mCppKeywords.Add("int", null);
			m_mCppKeywords.Add("long", null);
			m_mCppKeywords.Add("mutable", null);
			m_mCppKeywords.Add("naked", null);
			m_mCppKeywords.Add("namespace", null);
			m_mCppKeywords.Add("new", null);
			m_mCppKeywords.Add("noinline", null);
			m_mCppKeywords.Add("noreturn", null);
			m_mCppKeywords.Add("nothrow", null);
			m_mCppKeywords.Add("novtable", null);
			m_mCppKeywords.Add("operator", null);
			m_mCppKeywords.Add("private", null);
			m_mCppKeywords.Add("property", null);
			m_mCppKeywords.Add("protected", null);
			m_mCppKeywords.Add("public", null);
			m_mCppKeywords.Add("register", null);
			m_mCppKeywords.Add("reinterpretcast", null);
			m_mCppKeywords.Add("reinterpret_cast", null);
			m_mCppKeywords.Add("return", null);
			m_mCppKeywords.Add("selectany", null);
			m_mCppKeywords.Add("short", null);
			m_mCppKeywords.Add("signed", null);
			m_mCppKeywords.Add("sizeof", null);
			m_mCppKeywords.Add("static", null);
			m_mCppKeywords.Add("staticcast", null);
			m_mCppKeywords.Add("static_cast", null);
			m_mCppKeywords.Add("struct", null);
			m_mCppKeywords.Add("switch", null);
			m_mCppKeywords.Add("template", null);
			m_mCppKeywords.Add("this", null);
			m_mCppKeywords.Add("thread", null);
			m_mCppKeywords.Add("throw", null);
			m_mCppKeywords.Add("true", null);
			m_mCppKeywords.Add("try", null);
			m_mCppKeywords.Add("typedef", null);
			m_mCppKeywords.Add("typeid", null);
			m_mCppKeywords.Add("typename", null);
			m_mCppKeywords.Add("union", null);
			m_mCppKeywords.Add("unsigned", null);
			m_mCppKeywords.Add("using", null);
			m_mCppKeywords.Add("uuid", null);
			m_mCppKeywords.Add("virtual", null);
			m_mCppKeywords.Add("void", null);
			m_mCppKeywords.Add("volatile", null);
			m_mCppKeywords.Add("while", null);
			m_mCppKeywords.Add("cdecl", null);
			m_mCppKeywords.Add("asm", null);
			m_mCppKeywords.Add("auto", null);
		}

		// ------------------------------------------------------------------
		public static string CreateUniqueIdentifier(string originalIdentifier, 
			StringDictionary existingIdentifiers)
		{
			if (originalIdentifier == null)
				throw new ArgumentNullException("originalIdentifier");
			
			if (existingIdentifiers == null)
				throw new ArgumentNullException("existingIdentifiers");
			
			if (originalIdentifier.Length == 0)
				throw new ArgumentException("Empty string not allowed", "originalIdentifier");
			
			string uniqueIdentifier = originalIdentifier;
			int suffix = 1;
			while ( existingIdentifiers.ContainsKey(uniqueIdentifier) )
			{
				uniqueIdentifier = originalIdentifier + suffix.ToString();
				++suffix;
			}
			
			return uniqueIdentifier;
		}

		// ------------------------------------------------------------------
		public static string CreateUniqueIdentifiers(string originalIdentifier, 
			string mustBeUniqueToo, StringDictionary existingIdentifiers)
		{
			if (originalIdentifier == null)
				throw new ArgumentNullException("originalIdentifier");
			
			if (existingIdentifiers == null)
				throw new ArgumentNullException("existingIdentifiers");
			
			if (originalIdentifier == mustBeUniqueToo)
				throw new ArgumentException("parameter values must differ");
			
			if (originalIdentifier.Length == 0)
				throw new ArgumentException("Empty string not allowed", "originalIdentifier");
			
			if (mustBeUniqueToo.Length == 0)
				throw new ArgumentException("Empty string not allowed", "mustBeUniqueToo");
			
			string uniqueIdentifier = originalIdentifier;
			string uniqueIdentifier2 = mustBeUniqueToo;
			int suffix = 1;
			while ( existingIdentifiers.ContainsKey(uniqueIdentifier) || 
				existingIdentifiers.ContainsKey(uniqueIdentifier2) )
			{
				uniqueIdentifier = originalIdentifier + suffix.ToString();
				uniqueIdentifier2 = mustBeUniqueToo + suffix.ToString();
				++suffix;
			}
			
			return uniqueIdentifier;
		}

		// ------------------------------------------------------------------
		public static string GetAutoGeneratedHeaderComment()
		{
			string header = "------------------------------------------------------------------------\n";
			header +=        "<autogenerated>\n";
			header +=        "    This code was generated by a tool on ";
			header += DateTime.UtcNow.ToString("r") + "\n\n";
			header +=        "    Changes to this file may cause incorrect behavior and will be lost\n";
			header +=        "    if the code is regenerated.\n\n";
			header +=        "    Copyright (C) 2002-2003 Agilent Technologies, Inc.\n";
			header +=        "</autogenerated>\n";
			header +=        "------------------------------------------------------------------------";

			return header;
		}

		// ------------------------------------------------------------------
		public static void AddSummaryComments(string comments, CodeCommentStatementCollection 
			commentCollection, bool docComment)
		{
			if (docComment)
				commentCollection.Add(new CodeCommentStatement("<summary>", true));

			foreach (string comment in comments.Split('\n'))
				commentCollection.Add(new CodeCommentStatement(comment, docComment));

			if (docComment)
				commentCollection.Add(new CodeCommentStatement("</summary>", true));
		}

		// ------------------------------------------------------------------
		public static void AddParamComments(string paramName, string comments, CodeCommentStatementCollection 
			commentCollection, bool docComment)
		{
			if (docComment)
			{
				string paramString = String.Format("<param name=\"{0}\">", paramName);
				commentCollection.Add(new CodeCommentStatement(paramString, true));
			}

			foreach (string comment in comments.Split('\n'))
				commentCollection.Add(new CodeCommentStatement(comment, docComment));

			if (docComment)
				commentCollection.Add(new CodeCommentStatement("</param>", true));
		}
	}

    // ----------------------------------------------------------------------
    public class ReservedClassMemberDictionary
    {
        StringDictionary m_reservedClassMemberNames;

        // ------------------------------------------------------------------
        public ReservedClassMemberDictionary(string derivedClassName)
            : this(derivedClassName, typeof(System.Object))
        {
        }

        // ------------------------------------------------------------------
        public ReservedClassMemberDictionary(string derivedClassName, Type baseType)
        {
            m_reservedClassMemberNames = new StringDictionary();
	        m_reservedClassMemberNames.Add(derivedClassName, null);
            AddReservedClassMemberNames(baseType);
        }

        // ------------------------------------------------------------------
        public StringDictionary ReservedClassMemberNames
        {
            get {return m_reservedClassMemberNames;}
        }

        // ------------------------------------------------------------------
        public void AddReservedClassMemberName(string name)
        {
	        if (name == null)
		        throw new ArgumentNullException("name");
	        
	        if (name.Length == 0)
		        throw new ArgumentException("Empty string not allowed", "name");
	
	        if ( ! m_reservedClassMemberNames.ContainsKey(name) )
		        m_reservedClassMemberNames.Add(name, null);
        }

        // ------------------------------------------------------------------
        public void AddReservedClassMemberNames(string[] names)
        {
	        if (names == null)
		        throw new ArgumentNullException("names");
	
	        foreach (string name in names)
	        {
		        if ( ! m_reservedClassMemberNames.ContainsKey(name) )
			        m_reservedClassMemberNames.Add(name, null);
	        }
        }

        // ------------------------------------------------------------------
        public void AddReservedClassMemberNames(Type type)
        {
            if (type == null)
		        throw new ArgumentNullException("type");
            
            if (! type.IsClass)
		        throw new ArgumentException("Must be a class", "type");
            
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.DeclaredOnly | 
		        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | 
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;

	        // prevent members in inherited classes from being renamed
	        while ( type != null )
            {
		        if ( ! m_reservedClassMemberNames.ContainsKey(type.Name) )
			        m_reservedClassMemberNames.Add(type.Name, null);

		        System.Reflection.FieldInfo[] fieldInfos = type.GetFields(flags);
		        foreach(System.Reflection.FieldInfo fieldInfo in fieldInfos)
		        {
			        // C# does not allow one to override internal members
			        if (fieldInfo.IsPublic || fieldInfo.IsFamily || fieldInfo.IsFamilyOrAssembly)
			        {
				        if ( ! m_reservedClassMemberNames.ContainsKey( fieldInfo.Name ) )
					        m_reservedClassMemberNames.Add(fieldInfo.Name, null);
			        }
		        }
                
		        System.Reflection.PropertyInfo[] propertyInfos = type.GetProperties(flags);
		        foreach(System.Reflection.PropertyInfo propertyInfo in propertyInfos)
		        {
			        // C# does not allow one to override internal members
			        System.Reflection.MethodInfo[] accessorInfoArray = propertyInfo.GetAccessors(true);
			        foreach (System.Reflection.MethodInfo accessorInfo in accessorInfoArray)
			        {
				        if (accessorInfo.IsPublic || accessorInfo.IsFamily || accessorInfo.IsFamilyOrAssembly)
				        {
					        if ( ! m_reservedClassMemberNames.ContainsKey(propertyInfo.Name) )
						        m_reservedClassMemberNames.Add(propertyInfo.Name, null);
				        }
			        }
		        }

		        System.Reflection.EventInfo[] eventInfos = type.GetEvents(flags);
		        foreach(System.Reflection.EventInfo eventInfo in eventInfos)
		        {
			        // get add/remove methods
			        System.Reflection.MethodInfo accessorInfo = eventInfo.GetAddMethod(true);
			        if (accessorInfo != null)
			        {
				        // C# does not allow one to override internal members
				        if (accessorInfo.IsPublic || accessorInfo.IsFamily || accessorInfo.IsFamilyOrAssembly)
				        {
					        if ( ! m_reservedClassMemberNames.ContainsKey(eventInfo.Name) )
						        m_reservedClassMemberNames.Add(eventInfo.Name, null);
				        }
			        }

			        accessorInfo = eventInfo.GetRemoveMethod(true);
			        if (accessorInfo != null)
			        {
				        // C# does not allow one to override internal members
				        if (accessorInfo.IsPublic || accessorInfo.IsFamily || accessorInfo.IsFamilyOrAssembly)
				        {
					        if ( ! m_reservedClassMemberNames.ContainsKey(eventInfo.Name) )
						        m_reservedClassMemberNames.Add(eventInfo.Name, null);
				        }
			        }
                }

		        System.Reflection.MethodInfo[] methodInfos = type.GetMethods(flags);
		        foreach (System.Reflection.MethodInfo methodInfo in methodInfos)
		        {
			        // C# does not allow one to override internal members
			        if (methodInfo.IsPublic || methodInfo.IsFamily || methodInfo.IsFamilyOrAssembly)
			        {
				        if ( ! m_reservedClassMemberNames.ContainsKey(methodInfo.Name) )
					        m_reservedClassMemberNames.Add(methodInfo.Name, null);
			        }
		        }
                type = type.BaseType;
	        }
        }

        // ------------------------------------------------------------------
        public virtual bool IsReservedClassMemberName(string memberName)
        {
	        return m_reservedClassMemberNames.ContainsKey(memberName);
        }
    }
}
