// Stand-in for the IKVM runtime (IKVM.Attributes, java.lang.Class, java.util.Arrays,
// ikvm.internal.AnnotationAttributeBase, ikvm.runtime.Util) and for the Java library types that
// DataSmResp and TestAttribute build on (jsmpp's AbstractSmRespCommand and OptionalParameter,
// TestNG's Test interface); none of them is served by NuGet here. Only the members the two
// classes call. The IKVM attributes are plain markers. A Class wraps the .NET type it stands
// for. AbstractSmRespCommand.hashCode is Java's Object.hashCode (identity), as the command fields
// are not called here. The annotation base stores each value under its name; a Type or Type[]
// is stored as Class or Class[], the form the Test interface's methods return. A member the
// attribute does not set gives the default that the annotation type declares for it (Java's
// "default", here a DefaultValue on the interface method), as the IKVM runtime does.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IKVM.Attributes
{
    [Flags]
    public enum Modifiers : ushort
    {
        Final = 0x0010
    }

    public sealed class LineNumberTableAttribute : Attribute
    {
        public LineNumberTableAttribute(byte[] table)
        {
        }
    }

    public sealed class InnerClassAttribute : Attribute
    {
        public InnerClassAttribute(string innerClassName, Modifiers modifiers)
        {
        }
    }

    public sealed class ImplementsAttribute : Attribute
    {
        public ImplementsAttribute(string[] interfaces)
        {
        }
    }

    public sealed class ModifiersAttribute : Attribute
    {
        public ModifiersAttribute(Modifiers modifiers)
        {
        }
    }

    public sealed class HideFromJavaAttribute : Attribute
    {
    }
}

namespace java.lang
{
    public sealed class Class
    {
        internal readonly Type type;

        internal Class(Type type)
        {
            this.type = type;
        }
    }
}

namespace java.util
{
    public static class Arrays
    {
        /// <summary>Java's Arrays.hashCode: 0 for null, else 31-based over the elements' hashes.</summary>
        public static int hashCode(object[] a)
        {
            if (a == null)
                return 0;
            int result = 1;
            foreach (object element in a)
                result = 31 * result + (element == null ? 0 : element.GetHashCode());
            return result;
        }
    }
}

namespace ikvm.runtime
{
    public static class Util
    {
        public static Type getInstanceTypeFromClass(java.lang.Class classObject)
        {
            return classObject.type;
        }
    }
}

namespace ikvm.@internal
{
    public abstract class AnnotationAttributeBase : Attribute
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Type annotationType;

        protected AnnotationAttributeBase(Type annotationType)
        {
            this.annotationType = annotationType;
        }

        /// <summary>Name and value pairs after the first two entries (tag and annotation type).</summary>
        protected void setDefinition(object[] definition)
        {
            for (int i = 2; i + 1 < definition.Length; i += 2)
                setValue((string)definition[i], definition[i + 1]);
        }

        protected void setValue(string name, object value)
        {
            values[name] = ToJava(value);
        }

        private static object ToJava(object value)
        {
            if (value is Type type)
                return new java.lang.Class(type);
            if (value is Type[] types)
                return Array.ConvertAll(types, t => new java.lang.Class(t));
            return value;
        }

        protected object getValue(string name)
        {
            object value;
            if (values.TryGetValue(name, out value))
                return value;
            DefaultValueAttribute declared = (DefaultValueAttribute)Attribute.GetCustomAttribute(annotationType.GetMethod(name), typeof(DefaultValueAttribute));
            return declared == null ? null : ToJava(declared.Value);
        }

        protected bool getBooleanValue(string name)
        {
            object value = getValue(name);
            return value != null && (bool)value;
        }

        protected int getIntValue(string name)
        {
            object value = getValue(name);
            return value == null ? 0 : (int)value;
        }

        protected long getLongValue(string name)
        {
            object value = getValue(name);
            return value == null ? 0L : (long)value;
        }
    }
}

namespace org.jsmpp.bean
{
    public abstract class AbstractSmRespCommand
    {
        public virtual int hashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }
    }

    public class OptionalParameter
    {
    }
}

namespace org.testng.annotations
{
    using java.lang;

    /// <summary>TestNG's @Test with the default it declares for each member.</summary>
    public interface Test
    {
        [DefaultValue(new string[0])] string[] groups();
        [DefaultValue(true)] bool enabled();
        [DefaultValue(new string[0])] string[] parameters();
        [DefaultValue(new string[0])] string[] dependsOnGroups();
        [DefaultValue(new string[0])] string[] dependsOnMethods();
        [DefaultValue(0L)] long timeOut();
        [DefaultValue(1)] int invocationCount();
        [DefaultValue(0)] int threadPoolSize();
        [DefaultValue(100)] int successPercentage();
        [DefaultValue("")] string dataProvider();
        [DefaultValue(typeof(object))] Class dataProviderClass();
        [DefaultValue(false)] bool alwaysRun();
        [DefaultValue("")] string description();
        [DefaultValue(new Type[0])] Class[] expectedExceptions();
        [DefaultValue("")] string suiteName();
        [DefaultValue("")] string testName();
        [DefaultValue(false)] bool sequential();
        [DefaultValue(typeof(Class))] Class retryAnalyzer();
        [DefaultValue(false)] bool skipFailedInvocations();
    }
}
