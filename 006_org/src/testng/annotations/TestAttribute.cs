/*
 * Exposes the TestNG Test annotation as a .NET attribute for classes, methods, constructors and
 * similar targets. Each annotation element appears twice: as a .NET property and as the matching
 * explicit Test interface method. The property getters call through the interface method, which
 * reads the element by name from the value store inherited from AnnotationAttributeBase. The
 * setters write to that store with setValue under the same name. Elements that hold Java Class
 * values become System.Type on the property side, so .NET callers see types while Java callers see
 * Class objects.
 */
#nullable enable

namespace org.testng.annotations
{
    using global::System;
    using IKVM.Attributes;
    using global::java.lang;
    using global::ikvm.@internal;

    /// <summary>
    /// These attributes tie the class to the Java interface it implements and list the .NET targets
    /// it may decorate; the class is sealed, so no subclass can change how elements are stored.
    /// </summary>
    [InnerClass("org.testng.annotations.$ProxyTest", Modifiers.Final)]
    [Implements(new string[] { "org.testng.annotations.Test" })]
    [AttributeUsage(AttributeTargets.Class
                  | AttributeTargets.Struct
                  | AttributeTargets.Enum
                  | AttributeTargets.Constructor
                  | AttributeTargets.Method
                  | AttributeTargets.Interface
                  | AttributeTargets.Delegate)]
    [Modifiers(Modifiers.Final)]
    public sealed class TestAttribute : AnnotationAttributeBase, global::org.testng.annotations.Test
    {
        // Fills the element values from a raw argument array through setDefinition. Chaining to
        // the parameterless constructor first binds the base to the Test annotation type before
        // any value is set. The constructor is hidden from editor completion.
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public TestAttribute(object[] args)
        : this()
        {
            setDefinition(args);
        }

        // Binds the base class to the Test annotation type; element values stay unset until the
        // properties or setDefinition supply them.
        public TestAttribute() : base(typeof(Test))
        {
        }

        // Maps each Java Class to its .NET instance type and keeps the order, so a two-element
        // array yields a two-element Type array with matching positions; an empty array gives an
        // empty result, and a null array fails at the Length read.
        private static global::System.Type[] toTypes(Class[] classes)
        {
            global::System.Type[] types = new global::System.Type[classes.Length];
            for (int i = 0; i < classes.Length; i++)
            {
                types[i] = global::ikvm.runtime.Util.getInstanceTypeFromClass(classes[i]);
            }
            return types;
        }

        // Every property uses this pattern. The getter goes through the explicit interface method,
        // so both views read the same stored value. The setter stores under the exact name that
        // method reads, so a mismatched name would leave a set value unseen.
        [HideFromJava]
        public global::System.String[] groups {
            [HideFromJava]
            get {
                return ((Test)this).groups();
            }
            [HideFromJava]
            set {
                this.setValue("groups", value);
            }
        }

        // Casts the stored object to string[]; a value of another type stored under this name
        // makes the cast throw InvalidCastException.
        string[] Test.groups()
        {
            return (string[])this.getValue("groups");
        }

        [HideFromJava]
        public global::System.Boolean enabled {
            [HideFromJava]
            get {
                return ((Test)this).enabled();
            }
            [HideFromJava]
            set {
                this.setValue("enabled", value);
            }
        }

        // Boolean, long and int elements use the base class's typed getters instead of getValue
        // with a cast, and they return primitive values.
        bool Test.enabled()
        {
            return this.getBooleanValue("enabled");
        }

        [HideFromJava]
        public global::System.String[] parameters {
            [HideFromJava]
            get {
                return ((Test)this).parameters();
            }
            [HideFromJava]
            set {
                this.setValue("parameters", value);
            }
        }

        string[] Test.parameters()
        {
            return (string[])this.getValue("parameters");
        }

        [HideFromJava]
        public global::System.String[] dependsOnGroups {
            [HideFromJava]
            get {
                return ((Test)this).dependsOnGroups();
            }
            [HideFromJava]
            set {
                this.setValue("dependsOnGroups", value);
            }
        }

        string[] Test.dependsOnGroups()
        {
            return (string[])this.getValue("dependsOnGroups");
        }

        [HideFromJava]
        public global::System.String[] dependsOnMethods {
            [HideFromJava]
            get {
                return ((Test)this).dependsOnMethods();
            }
            [HideFromJava]
            set {
                this.setValue("dependsOnMethods", value);
            }
        }

        string[] Test.dependsOnMethods()
        {
            return (string[])this.getValue("dependsOnMethods");
        }

        [HideFromJava]
        public global::System.Int64 timeOut {
            [HideFromJava]
            get {
                return ((Test)this).timeOut();
            }
            [HideFromJava]
            set {
                this.setValue("timeOut", value);
            }
        }

        long Test.timeOut()
        {
            return this.getLongValue("timeOut");
        }

        [HideFromJava]
        public global::System.Int32 invocationCount {
            [HideFromJava]
            get {
                return ((Test)this).invocationCount();
            }
            [HideFromJava]
            set {
                this.setValue("invocationCount", value);
            }
        }

        // invocationCount, threadPoolSize and successPercentage all read through getIntValue, so
        // each returns an int to both the property and the interface method.
        int Test.invocationCount()
        {
            return this.getIntValue("invocationCount");
        }

        [HideFromJava]
        public global::System.Int32 threadPoolSize {
            [HideFromJava]
            get {
                return ((Test)this).threadPoolSize();
            }
            [HideFromJava]
            set {
                this.setValue("threadPoolSize", value);
            }
        }

        int Test.threadPoolSize()
        {
            return this.getIntValue("threadPoolSize");
        }

        [HideFromJava]
        public global::System.Int32 successPercentage {
            [HideFromJava]
            get {
                return ((Test)this).successPercentage();
            }
            [HideFromJava]
            set {
                this.setValue("successPercentage", value);
            }
        }

        int Test.successPercentage()
        {
            return this.getIntValue("successPercentage");
        }

        [HideFromJava]
        public global::System.String dataProvider {
            [HideFromJava]
            get {
                return ((Test)this).dataProvider();
            }
            [HideFromJava]
            set {
                this.setValue("dataProvider", value);
            }
        }

        string Test.dataProvider()
        {
            return (string)this.getValue("dataProvider");
        }

        // The getter converts the stored Java Class through getInstanceTypeFromClass, so .NET code
        // receives a System.Type.
        [HideFromJava]
        public global::System.Type dataProviderClass {
            [HideFromJava]
            get {
                return global::ikvm.runtime.Util.getInstanceTypeFromClass(((Test)this).dataProviderClass());
            }
            [HideFromJava]
            set {
                this.setValue("dataProviderClass", value);
            }
        }

        // Casts the stored object to Class, the form that Java callers of the interface expect.
        Class Test.dataProviderClass()
        {
            return (Class)this.getValue("dataProviderClass");
        }

        [HideFromJava]
        public global::System.Boolean alwaysRun {
            [HideFromJava]
            get {
                return ((Test)this).alwaysRun();
            }
            [HideFromJava]
            set {
                this.setValue("alwaysRun", value);
            }
        }

        bool Test.alwaysRun()
        {
            return this.getBooleanValue("alwaysRun");
        }

        [HideFromJava]
        public global::System.String description {
            [HideFromJava]
            get {
                return ((Test)this).description();
            }
            [HideFromJava]
            set {
                this.setValue("description", value);
            }
        }

        string Test.description()
        {
            return (string)this.getValue("description");
        }

        // Reads the Class array through the interface method and converts it element by element
        // with toTypes, so .NET code gets a Type array in the same order.
        [HideFromJava]
        public global::System.Type[] expectedExceptions {
            [HideFromJava]
            get {
                return toTypes(((Test)this).expectedExceptions());
            }
            [HideFromJava]
            set {
                this.setValue("expectedExceptions", value);
            }
        }

        Class[] Test.expectedExceptions()
        {
            return (Class[])this.getValue("expectedExceptions");
        }

        [HideFromJava]
        public global::System.String suiteName {
            [HideFromJava]
            get {
                return ((Test)this).suiteName();
            }
            [HideFromJava]
            set {
                this.setValue("suiteName", value);
            }
        }

        string Test.suiteName()
        {
            return (string)this.getValue("suiteName");
        }

        [HideFromJava]
        public global::System.String testName {
            [HideFromJava]
            get {
                return ((Test)this).testName();
            }
            [HideFromJava]
            set {
                this.setValue("testName", value);
            }
        }

        string Test.testName()
        {
            return (string)this.getValue("testName");
        }

        [HideFromJava]
        public global::System.Boolean sequential {
            [HideFromJava]
            get {
                return ((Test)this).sequential();
            }
            [HideFromJava]
            set {
                this.setValue("sequential", value);
            }
        }

        bool Test.sequential()
        {
            return this.getBooleanValue("sequential");
        }

        // The getter converts the stored Class to its .NET instance type, the same way as
        // dataProviderClass.
        [HideFromJava]
        public global::System.Type retryAnalyzer {
            [HideFromJava]
            get {
                return global::ikvm.runtime.Util.getInstanceTypeFromClass(((Test)this).retryAnalyzer());
            }
            [HideFromJava]
            set {
                this.setValue("retryAnalyzer", value);
            }
        }

        Class Test.retryAnalyzer()
        {
            return (Class)this.getValue("retryAnalyzer");
        }

        // Like enabled and sequential, this value comes from getBooleanValue, so both views return
        // a bool.
        [HideFromJava]
        public global::System.Boolean skipFailedInvocations {
            [HideFromJava]
            get {
                return ((Test)this).skipFailedInvocations();
            }
            [HideFromJava]
            set {
                this.setValue("skipFailedInvocations", value);
            }
        }

        bool Test.skipFailedInvocations()
        {
            return this.getBooleanValue("skipFailedInvocations");
        }
    }
}
