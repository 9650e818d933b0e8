/*
 * Holds the optional parameters of a data_sm_resp on top of the common response fields, and folds
 * them into the hash code.
 */
#nullable enable

namespace org.jsmpp.bean
{
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;
    using global::java.util;

    /// <summary> data_sm_resp PDU, Short Message Data Response.</summary>
    public class DataSmResp : AbstractSmRespCommand
    {
        /// <summary>
        /// Stored and returned by reference; neither accessor makes a copy.
        /// </summary>
        private OptionalParameter[] optionalParameters;

        [LineNumberTable(new byte[] { 159, 169, 102 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSmResp()
        {
        }

        public virtual OptionalParameter[] getOptionalParameters()
        {
            return optionalParameters;
        }

        public virtual void setOptionalParameters(OptionalParameter[] optionalParameters)
        {
            this.optionalParameters = optionalParameters;
        }

        [LineNumberTable(new byte[] { 159, 182, 96, 103, 113 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            // Arrays.hashCode hashes element by element and gives 0 for a null array, so a base
            // hash of 7 and an array hash of 3 yield 31 * 7 + 3 = 220.
            int result = base.hashCode();
            result = 31 * result + Arrays.hashCode((object[])optionalParameters);
            return result;
        }
    }
}
