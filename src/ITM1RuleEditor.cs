/*
 * Defines a COM-visible interface and an attributeType enum with explicitly numbered values.
 * Members take integer user and server handles, or a server name, together with a cube name.
 * DispIds 1 through 13 fix each member's dispatch number.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrovan.Controls
{
    [ComVisible(true)]
    [Guid ("5DB175C7-B0C9-4b20-87C1-03D449B0C132")]
    public interface ITM1RuleEditor
    {
        [DispId(1)]
        void Init();

        [DispId(2)]
        void Close();

        /// <summary>
        /// MarshalAs I4 marshals both handles as 32-bit signed integers on the COM side.
        /// </summary>
        [DispId(3)]
        void MyInvoke([In][MarshalAs(UnmanagedType.I4)] int hUser, [In][MarshalAs(UnmanagedType.I4)] int hServer, [In] String cubeName);

        [DispId(4)]
        void ShowForm();

        [DispId(5)]
        void SaveAndClose();

        [DispId(6)]
        void SetConfigFileLocation();

        [DispId(7)]
        void SetRuleText([In] String ruleText);

        [DispId(8)]
        void TM1_RuleEditor(int hUser, int hServer, string cubeName);

        [DispId(9)]
        String Name { get; set; }

        [DispId(10)]
        void SetHandles([In] int hUser, [In] int hServer, [In] string cube);

        /// <summary>
        /// Unlike SetHandles, this member takes the server as a string rather than an integer
        /// handle.
        /// </summary>
        [DispId(11)]
        void SetInputData([In] int hUser, [In] string sServer, [In] string cube);

        [DispId(12)]
        void SetStandAlone([In] bool bVal);

        [DispId(13)]
        void SetLicenseAndBuild([In] string dataIn);
    }
    /// <summary>
    /// Explicit values keep each constant's number stable wherever it is stored or passed as an
    /// integer.
    /// </summary>
    public enum attributeType
    {
        ATTRIBUTE_ALIAS = 0,
        ATTRIBUTE_NUMERIC = 1,
        ATTRIBUTE_STRING = 2,
        ATTRIBUTE_ALL = 3
    }

}
