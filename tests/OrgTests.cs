/*
 * Checks two Java libraries as used from C# through IKVM: the jsmpp DataSmResp hash over its
 * optional parameters, and TestNG's Test annotation, which appears both as the attribute class
 * TestAttribute and as the Java type Test. The hash tests compare hashCode before and after
 * parameters are set. The annotation tests read the attribute off a private method by reflection
 * and pass each value to Check twice, once as the attribute's property and once as the Test
 * method's result. Java Class values are turned into System.Type with
 * Util.getInstanceTypeFromClass before they are compared.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using ikvm.runtime;
using org.jsmpp.bean;
using org.testng.annotations;
using Xunit;

namespace ServerInspector.Tests
{
    public class OrgTests
    {
        [Fact]
        public void DataSmRespKeepsItsOptionalParametersAndHashesThem()
        {
            TestEnvironment.NewDataFolder();
            DataSmResp resp = new DataSmResp();
            // Taken before any parameters are set, so it is the baseline that the later
            // expectations add to.
            int none = resp.hashCode();
            OptionalParameter first = new OptionalParameter();
            OptionalParameter second = new OptionalParameter();
            OptionalParameter[] parameters = { first, second };
            resp.setOptionalParameters(parameters);

            // The base command's hash is Java's identity hash; no parameters add 0.
            Assert.Equal(31 * RuntimeHelpers.GetHashCode(resp), none);
            // Same, not Equal: the getter returns the very array that was passed in.
            Assert.Same(parameters, resp.getOptionalParameters());
            // The hash grows by the element hashes folded as 31*(31*1+h1)+h2, so hashes of 1 and 2
            // would add 31*(31+1)+2 = 994.
            Assert.Equal(none + 31 * (31 + first.GetHashCode()) + second.GetHashCode(), resp.hashCode());
        }

        [Fact]
        public void NoOptionalParametersHashOneLessThanAnEmptyArray()
        {
            TestEnvironment.NewDataFolder();
            DataSmResp resp = new DataSmResp();
            int none = resp.hashCode();
            resp.setOptionalParameters(new OptionalParameter[0]);
            // An empty array still adds 1, the starting value of the fold with no elements to add,
            // while null adds 0, so setting null brings the hash back to the baseline.
            Assert.Equal(none + 1, resp.hashCode());
            resp.setOptionalParameters(null);
            Assert.Equal(none, resp.hashCode());
        }

        /// <summary>
        /// Every element is set away from its default so each Check can tell a stored value from a
        /// default. timeOut 5000000000 is beyond int range, so it also shows the value stays a
        /// long. The method below exists only to carry this attribute.
        /// </summary>
        [Test(groups = new[] { "fast", "db" }, enabled = true, parameters = new[] { "host" }, dependsOnGroups = new[] { "init" },
            dependsOnMethods = new[] { "Connect" }, timeOut = 5000000000L, invocationCount = 3, threadPoolSize = 2,
            successPercentage = 90, dataProvider = "servers", dataProviderClass = typeof(OrgTests), alwaysRun = true,
            description = "checks", expectedExceptions = new[] { typeof(IOException), typeof(TimeoutException) },
            suiteName = "suite", testName = "name", sequential = true, retryAnalyzer = typeof(Uri), skipFailedInvocations = true)]
        private static void Annotated()
        {
        }

        /// <summary>
        /// Both views must equal the expected value; xUnit's Assert.Equal compares arrays element
        /// by element, so the string and Type arrays pass when their contents match.
        /// </summary>
        private static void Check<T>(T expected, T property, T method)
        {
            Assert.Equal(expected, property);
            Assert.Equal(expected, method);
        }

        [Fact]
        public void TestAttributeGivesEachValueBackThroughPropertyAndInterface()
        {
            TestEnvironment.NewDataFolder();
            // NonPublic and Static are both needed because Annotated is private static; without
            // them GetMethod returns null.
            MethodInfo annotated = typeof(OrgTests).GetMethod(nameof(Annotated), BindingFlags.NonPublic | BindingFlags.Static);
            TestAttribute attribute = (TestAttribute)Attribute.GetCustomAttribute(annotated, typeof(TestAttribute));
            // The same attribute taken as Test, so each later line compares a property with the
            // matching Test method.
            Test test = attribute;

            Check(new[] { "fast", "db" }, attribute.groups, test.groups());
            Check(true, attribute.enabled, test.enabled());
            Check(new[] { "host" }, attribute.parameters, test.parameters());
            Check(new[] { "init" }, attribute.dependsOnGroups, test.dependsOnGroups());
            Check(new[] { "Connect" }, attribute.dependsOnMethods, test.dependsOnMethods());
            Check(5000000000L, attribute.timeOut, test.timeOut());
            Check(3, attribute.invocationCount, test.invocationCount());
            Check(2, attribute.threadPoolSize, test.threadPoolSize());
            Check(90, attribute.successPercentage, test.successPercentage());
            Check("servers", attribute.dataProvider, test.dataProvider());
            // Through Test, dataProviderClass comes back as a Java Class and is turned into
            // System.Type before the comparison.
            Check(typeof(OrgTests), attribute.dataProviderClass, Util.getInstanceTypeFromClass(test.dataProviderClass()));
            Check(true, attribute.alwaysRun, test.alwaysRun());
            Check("checks", attribute.description, test.description());
            Check(new[] { typeof(IOException), typeof(TimeoutException) }, attribute.expectedExceptions,
                Array.ConvertAll(test.expectedExceptions(), Util.getInstanceTypeFromClass));
            Check("suite", attribute.suiteName, test.suiteName());
            Check("name", attribute.testName, test.testName());
            Check(true, attribute.sequential, test.sequential());
            Check(typeof(Uri), attribute.retryAnalyzer, Util.getInstanceTypeFromClass(test.retryAnalyzer()));
            Check(true, attribute.skipFailedInvocations, test.skipFailedInvocations());
        }

        /// <summary>
        /// Carries the attribute with nothing set, for the defaults test below.
        /// </summary>
        [Test]
        private static void Bare()
        {
        }

        [Fact]
        public void ABareTestAttributeGivesTestNGsDefaults()
        {
            TestEnvironment.NewDataFolder();
            MethodInfo bare = typeof(OrgTests).GetMethod(nameof(Bare), BindingFlags.NonPublic | BindingFlags.Static);
            TestAttribute attribute = (TestAttribute)Attribute.GetCustomAttribute(bare, typeof(TestAttribute));
            Test test = attribute;

            // Expected defaults: empty arrays and strings, enabled true, invocationCount 1,
            // successPercentage 100, and zero for timeOut and threadPoolSize.
            Check(new string[0], attribute.groups, test.groups());
            Check(true, attribute.enabled, test.enabled());
            Check(new string[0], attribute.parameters, test.parameters());
            Check(new string[0], attribute.dependsOnGroups, test.dependsOnGroups());
            Check(new string[0], attribute.dependsOnMethods, test.dependsOnMethods());
            Check(0L, attribute.timeOut, test.timeOut());
            Check(1, attribute.invocationCount, test.invocationCount());
            Check(0, attribute.threadPoolSize, test.threadPoolSize());
            Check(100, attribute.successPercentage, test.successPercentage());
            Check("", attribute.dataProvider, test.dataProvider());
            // Object's class comes back as typeof(object), while the retryAnalyzer default further
            // down stays java.lang.Class.
            Check(typeof(object), attribute.dataProviderClass, Util.getInstanceTypeFromClass(test.dataProviderClass()));
            Check(false, attribute.alwaysRun, test.alwaysRun());
            Check("", attribute.description, test.description());
            Check(new Type[0], attribute.expectedExceptions, Array.ConvertAll(test.expectedExceptions(), Util.getInstanceTypeFromClass));
            Check("", attribute.suiteName, test.suiteName());
            Check("", attribute.testName, test.testName());
            Check(false, attribute.sequential, test.sequential());
            Check(typeof(java.lang.Class), attribute.retryAnalyzer, Util.getInstanceTypeFromClass(test.retryAnalyzer()));
            Check(false, attribute.skipFailedInvocations, test.skipFailedInvocations());
        }

        [Fact]
        public void AnEmptyTypeArrayComesBackEmptyFromTheStoredClasses()
        {
            TestEnvironment.NewDataFolder();
            // Set through the property with an empty Type array; both the Test method, after the
            // stored classes are converted, and the property must return an empty array.
            TestAttribute attribute = new TestAttribute { expectedExceptions = new Type[0] };
            Assert.Empty(((Test)attribute).expectedExceptions());
            Assert.Empty(attribute.expectedExceptions);
        }
    }
}
