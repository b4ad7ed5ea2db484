/*
 * Connects managed collections to native WinRT callers. Each static class holds unmanaged-callable
 * entry points for one collection interface. Each entry point forwards a native call on an object
 * pointer to the matching managed helper, converts the result to its ABI form and reports failure
 * as an HRESULT. All follow one pattern: zero the out parameters, call the managed side inside
 * try, write the result and return 0. On an exception they record error info and return the
 * exception's HRESULT instead, since exceptions cannot propagate back to a native caller. Each
 * class's Initialized property exposes the result of Init, which runs once when the class's static
 * fields are initialized.
 */
namespace WinRT.NorveRix_ControlsGenericHelpers
{
    using global::System;
    using global::System.Text;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::WinRT;
    using global::WinRT.Interop;
    using global::System.Collections.Generic;
    using global::System.Collections;
    internal static partial class IReadOnlyList_System_Collections_Generic_IEnumerable_object_
    {
        /// <summary>
        /// Reading this forces the static initializer, and so Init, to have run for this class.
        /// </summary>
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        /// <summary>
        /// Returns the list element at index as a native interface pointer, produced by
        /// MarshalInterface.FromManaged from the IEnumerable&lt;object&gt; value.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_GetAt_0(void* thisPtr, uint index, void** __return_value__)
        {
            IEnumerable<object> __retval = default;
            *__return_value__ = default;
            try
            {
                __retval = global::ABI.System.Collections.Generic.IReadOnlyListMethods<IEnumerable<object>>.Abi_GetAt_0((IntPtr)thisPtr, index);
                *__return_value__ = (void*)MarshalInterface<IEnumerable<object>>.FromManaged(__retval);
            }
            catch (Exception __exception__)
            {
                // Error info is recorded before the HRESULT is returned so a native caller can
                // fetch details; the out value stays at the default written above.
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            // 0 is S_OK.
            return 0;
        }
        /// <summary>
        /// Searches for a value passed as a native pointer and converted to
        /// IEnumerable&lt;object&gt; by FromAbi. It writes the found position to index and the
        /// result as a byte: 1 for found, 0 for not.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_IndexOf_2(void* thisPtr, void* value, uint* index, byte* __return_value__)
        {
            bool __retval = default;
            *index = default;
            *__return_value__ = default;
            // A pointer target cannot be passed as an out argument, so the index lands in this
            // local and is copied afterwards; on failure *index keeps the zero written above.
            uint __index_local = default;
            try
            {
                __retval = global::ABI.System.Collections.Generic.IReadOnlyListMethods<IEnumerable<object>>.Abi_IndexOf_2((IntPtr)thisPtr, MarshalInterface<IEnumerable<object>>.FromAbi((IntPtr)value), out __index_local);
                *index = __index_local;
                *__return_value__ = (byte)(__retval ? 1 : 0);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Fills a caller-supplied native buffer of __itemsSize slots, starting at startIndex, and
        /// returns how many items the managed helper reports writing.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_GetMany_3(void* thisPtr, uint startIndex, int __itemsSize, void* items, uint* __return_value__)
        {
            uint __retval = default;
            *__return_value__ = default;
            // Wraps the native buffer as a managed array so the managed helper can fill it by
            // reference.
            var items__values = MarshalInterface<IEnumerable<object>>.FromAbiArray((__itemsSize, (IntPtr)items));
            try
            {
                __retval = global::ABI.System.Collections.Generic.IReadOnlyListMethods<IEnumerable<object>>.Abi_GetMany_3((IntPtr)thisPtr, startIndex, ref items__values);
                // Copies the filled values back into the native buffer; without this the caller
                // would see none of the items.
                MarshalInterface<IEnumerable<object>>.CopyManagedArray(items__values, (IntPtr)items);
                *__return_value__ = __retval;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Reports the list count as an unsigned 32-bit value.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_get_Size_1(void* thisPtr, uint* __return_value__)
        {
            uint __retval = default;
            *__return_value__ = default;
            try
            {
                __retval = global::ABI.System.Collections.Generic.IReadOnlyListMethods<IEnumerable<object>>.Abi_get_Size_1((IntPtr)thisPtr);
                *__return_value__ = __retval;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
    internal static partial class IEnumerable_System_ComponentModel_INotifyPropertyChanged
    {
        /// <summary>
        /// Same initialization pattern, for a sequence of INotifyPropertyChanged objects.
        /// </summary>
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        /// <summary>
        /// Starts iteration: gets a managed enumerator for the object at thisPtr and hands it back
        /// as a native IEnumerator pointer.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_First_0(void* thisPtr, void** __return_value__)
        {
            *__return_value__ = default;
            try
            {
                *__return_value__ = (void*)MarshalInterface<IEnumerator<global::System.ComponentModel.INotifyPropertyChanged>>.FromManaged(global::ABI.System.Collections.Generic.IEnumerableMethods<global::System.ComponentModel.INotifyPropertyChanged>.Abi_First_0((IntPtr)thisPtr));
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
    internal static partial class IDictionary_string_double
    {
        /// <summary>
        /// The entry points below expose a string-to-double dictionary; keys arrive as native
        /// strings converted by MarshalString.FromAbi.
        /// </summary>
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();
        /// <summary>
        /// Looks up the value for key; the double needs no marshaling and is written straight
        /// through.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_Lookup_0(void* thisPtr, void* key, double* __return_value__)
        {
            double __retval = default;
            *__return_value__ = default;
            try
            {
                __retval = global::ABI.System.Collections.Generic.IDictionaryMethods<string, double>.Abi_Lookup_0((IntPtr)thisPtr, MarshalString.FromAbi((IntPtr)key));
                *__return_value__ = __retval;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

        /// <summary>
        /// Reports whether the key exists as a byte, 1 or 0.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_HasKey_2(void* thisPtr, void* key, byte* __return_value__)
        {
            bool __retval = default;
            *__return_value__ = default;
            try
            {
                __retval = global::ABI.System.Collections.Generic.IDictionaryMethods<string, double>.Abi_HasKey_2((IntPtr)thisPtr, MarshalString.FromAbi((IntPtr)key));
                *__return_value__ = (byte)(__retval ? 1 : 0);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Returns a read-only view of the dictionary as a native interface pointer.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_GetView_3(void* thisPtr, void** __return_value__)
        {
            IReadOnlyDictionary<string, double> __retval = default;
            *__return_value__ = default;
            try
            {
                __retval = global::ABI.System.Collections.Generic.IDictionaryMethods<string, double>.Abi_GetView_3((IntPtr)thisPtr);
                *__return_value__ = (void*)MarshalInterface<global::System.Collections.Generic.IReadOnlyDictionary<string, double>>.FromManaged(__retval);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Forwards an insert of value under key and writes the helper's boolean result as 1 or 0.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_Insert_4(void* thisPtr, void* key, double value, byte* __return_value__)
        {
            bool __retval = default;
            *__return_value__ = default;
            try
            {
                __retval = global::ABI.System.Collections.Generic.IDictionaryMethods<string, double>.Abi_Insert_4((IntPtr)thisPtr, MarshalString.FromAbi((IntPtr)key), value);
                *__return_value__ = (byte)(__retval ? 1 : 0);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Removal returns only an HRESULT, so there is no out value to zero first.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_Remove_5(void* thisPtr, void* key)
        {
            try
            {
                global::ABI.System.Collections.Generic.IDictionaryMethods<string, double>.Abi_Remove_5((IntPtr)thisPtr, MarshalString.FromAbi((IntPtr)key));
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Clears the dictionary, with the same exception-to-HRESULT handling and no out value.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_Clear_6(void* thisPtr)
        {
            try
            {
                global::ABI.System.Collections.Generic.IDictionaryMethods<string, double>.Abi_Clear_6((IntPtr)thisPtr);
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
        /// <summary>
        /// Reports the entry count as an unsigned 32-bit value.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_get_Size_1(void* thisPtr, uint* __return_value__)
        {
            uint __retval = default;
            *__return_value__ = default;
            try
            {
                __retval = global::ABI.System.Collections.Generic.IDictionaryMethods<string, double>.Abi_get_Size_1((IntPtr)thisPtr);
                *__return_value__ = __retval;
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }
    }
    internal static partial class IEnumerable_char
    {
        /// <summary>
        /// Same initialization pattern, for a sequence of char.
        /// </summary>
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();

        /// <summary>
        /// Returns a native IEnumerator pointer over the characters of the object at thisPtr.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Interop code")]
        private static unsafe int Do_Abi_First_0(void* thisPtr, void** __return_value__)
        {
            *__return_value__ = default;
            try
            {
                *__return_value__ = (void*)MarshalInterface<global::System.Collections.Generic.IEnumerator<char>>.FromManaged(global::ABI.System.Collections.Generic.IEnumerableMethods<char>.Abi_First_0((IntPtr)thisPtr));
            }
            catch (Exception __exception__)
            {
                ExceptionHelpers.SetErrorInfo(__exception__);
                return ExceptionHelpers.GetHRForException(__exception__);
            }
            return 0;
        }

    }
}
