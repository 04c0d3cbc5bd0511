/*
 * Helpers for the portal's binary transport: they flatten WCF ExceptionDetail chains into text,
 * search those chains for an exception type, and round-trip objects through BinaryFormatter.
 * Deserialization can relax assembly matching: a binder resolves types by name alone, and a
 * temporary AssemblyResolve handler maps a request for this assembly's name, public key token and
 * major.minor version onto the executing assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.Text;

namespace ECommunicationServer.Portal
{
  internal static class PortalHelper
  {
    /// <summary>
    /// Joins messages from the outer detail down the InnerException chain, one per line; for
    /// example, an outer "A" with an inner "B" yields "A", a newline, then "B".
    /// </summary>
    internal static String ComposeExceptionMessage(ExceptionDetail detail)
    {
      if (detail == null)
        throw new ArgumentNullException("detail");

      var sb = new StringBuilder();
      while (detail != null)
      {
        if (sb.Length > 0)
          sb.AppendLine();
        sb.Append(detail.Message);
        detail = detail.InnerException;
      }
      return sb.ToString();
    }

    /// <summary>
    /// Returns true at the first level whose Type equals T's exact full name and whose message
    /// contains every searched text, so subclasses of T do not match. A null array matches on type
    /// alone, and so does an empty one, because TrueForAll is true on an empty array.
    /// </summary>
    internal static bool ContainsException<T>(ExceptionDetail detail, params String[] searchedTexts) where T : Exception
    {
      if (detail == null)
        throw new ArgumentNullException("detail");

      while (detail != null)
      {
        if (detail.Type == typeof (T).FullName)
        {
          if (searchedTexts == null || Array.TrueForAll(searchedTexts, TXT => detail.Message.Contains(TXT)))
          {
            return true;
          }
        }
        detail = detail.InnerException;
      }
      return false;
    }

    internal static byte[] BinarySerializeObject(Object obj)
    {
      if (obj == null)
      {
        throw new ArgumentException("Object with null value can't be serialized.", "obj");
      }
      if (!obj.GetType().IsSerializable)
      {
        throw new ArgumentException("The object must be serializable.", "obj");
      }
      // Binary deserialization of an ISerializable type calls the (SerializationInfo,
      // StreamingContext) constructor, so a missing constructor is caught here instead of at the
      // receiver.
      if (obj is ISerializable && obj.GetType()
            .GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
              new[] {typeof (SerializationInfo), typeof (StreamingContext)}, null) == null)
      {
        throw new ArgumentException(
          String.Format(
      "Type '{0}' implements ISerializable, so that it must implement constructor with the signature constructor(SerializationInfo information, StreamingContext context) in order to Clone it.",
              obj.GetType().FullName));
      }
      var formater = new BinaryFormatter();
      using (var m = new MemoryStream())
      {
        formater.Serialize(m, obj);
        return m.ToArray();
      }
    }

    internal static T BinaryDeserializeObject<T>(byte[] data, bool ignoreThisAssemblyVersionBuildRevision)
    {
      return (T) BinaryDeserializeObject(data, ignoreThisAssemblyVersionBuildRevision);
    }

    internal static Object BinaryDeserializeObject(Byte[] data, bool ignoreThisAssemblyVersionBuildRevision)
    {
      if (data == null)
        throw new ArgumentNullException("data");

      var formater = new BinaryFormatter();
      using (var memo = new MemoryStream(data))
      {
        // The binder and the resolve handler apply only to this call; the finally block detaches
        // the handler even when deserialization throws.
        if (ignoreThisAssemblyVersionBuildRevision)
        {
          formater.Binder = new MyBinder();
          try
          {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            return formater.Deserialize(memo);
          }
          finally
          {
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
          }
        }

        return formater.Deserialize(memo);
      }
    }

    static Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
    {
      Assembly asm = Array.Find(AppDomain.CurrentDomain.GetAssemblies(), X => X.FullName == args.Name);
      if (asm == null)
      {
        Assembly thisAssembly = Assembly.GetExecutingAssembly();
        AssemblyName thisAssemblyName = thisAssembly.GetName();
        AssemblyName asmName = new AssemblyName(args.Name);
        if (String.Equals(asmName.Name, thisAssemblyName.Name, StringComparison.OrdinalIgnoreCase))
        {
          Byte[] asmPS = asmName.GetPublicKeyToken();
          Byte[] thisAsmPS = thisAssemblyName.GetPublicKeyToken();
          if (ByteArraysAreEqual(asmPS, thisAsmPS))
          {
            Version asmVersion = asmName.Version;
            Version thisAsmVersion = thisAssemblyName.Version;
            if (asmVersion.Major == thisAsmVersion.Major && asmVersion.Minor == thisAsmVersion.Minor)
            {
              asm = thisAssembly;
            }
          }
        }
      }
      return asm;
    }

    /// <summary>
    /// Two null tokens count as equal; otherwise the arrays must match in length and in every byte.
    /// </summary>
    private static bool ByteArraysAreEqual(Byte[] a, Byte[] b)
    {
      if (a == null)
      {
        return b == null;
      }
      if (b == null)
      {
        return false;
      }
      if (a.Length != b.Length)
      {
        return false;
      }
      for (int i = 0; i < a.Length; i++)
      {
        if (a[i] != b[i])
        {
          return false;
        }
      }
      return true;
    }

    class MyBinder : SerializationBinder
    {
      /// <summary>
      /// Ignores assemblyName and looks the type up by name alone, which makes Type.GetType search
      /// the executing assembly and mscorlib; a type found in neither yields null.
      /// </summary>
      public override Type BindToType(string assemblyName, string typeName)
      {
        return Type.GetType(typeName);
      }
    }
  }
}
