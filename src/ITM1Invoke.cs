/*
 * Defines a COM-visible interface whose fixed GUID and dispatch IDs form the contract COM callers
 * bind to.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrovan.Controls
{
    [ComVisible(true)]
    [Guid("33245C4F-0FD3-4dfa-936C-AB03ADB34EC4")]
    public interface ITM1Invoke
    {
        [DispId(1)]
        void MyInvoke(int hUser, int hServer, string cubeName);

        [DispId(2)]
        String Name { get; set; }
    }
}
