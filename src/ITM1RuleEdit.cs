/*
 * Defines a COM-visible interface with a fixed GUID. Each member has a DispId, so late-bound COM
 * callers can reach it by number.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrovan.Controls
{
    [ComVisible(true)]
    [Guid ("B40BCC52-12D9-4766-A85C-8683B8C603B0")]
    public interface ITM1RuleEdit
    {
        /// <summary>
        /// Changing these DispIds changes the contract that already-built COM clients depend on.
        /// </summary>
        [DispId(1)]
        void Init();

        [DispId(2)]
        void Close();

        [DispId(3)]
        void MyMethod(int hCube, int hUser);

        /// <summary>
        /// [In] marshals the string only from the caller into this object.
        /// </summary>
        [DispId(4)]
        void SetText([In] String contents);

        [DispId(5)]
        void TM1_RuleEdit(int hUser, int hServer, string cubeName);
        
        [DispId(6)]
        String Name { get; set; }

    }

}
