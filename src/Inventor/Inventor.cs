/*
 * Declares the .NET side of a COM automation object model: dispatch interfaces, enums and event
 * delegates that a program uses to call into a running COM server. Every interface here is
 * IDispatch-based, so each property get, property set or method call is routed by its DispId
 * rather than by vtable slot. The numeric DispIds and enum values must therefore match what the
 * server expects. The types lead into one another: an Edge yields Vertex objects and an untyped
 * geometry object, a FaceShell yields Faces, and a FaceProxy yields its Face and occurrence.
 * Collections are walked with foreach through their enumerator members, and no state is kept here;
 * every value comes from the COM object behind the interface.
 */
namespace Inventor
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Microsoft.CSharp.RuntimeBinder;
    
    
    /// <summary>
    /// The empty TypeIdentifier together with the Guid gives this interface its identity for
    /// runtime type equivalence. DefaultMember("Type") names the DispId 0 property as the member
    /// that late-bound callers reach without giving a member name.
    /// </summary>
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("5DF8608E-6B16-11D3-B794-0060B0F159EF")]
    [DefaultMember("Type")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Edge
    {
        /// <summary>
        /// DispId 0 is the standard dispatch ID for an object's default value, which is why this
        /// property lines up with the DefaultMember attribute above. The same pairing recurs on
        /// Face, FaceProxy, FaceShell and GeneralOptions.
        /// </summary>
        [DispId(0)]
        ObjectTypeEnum Type
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// StartVertex and StopVertex are each returned as a COM interface pointer and wrapped as
        /// Vertex; which end counts as the start is decided by the server.
        /// </summary>
        [DispId(67120177)]
        Vertex StartVertex
        {
            [DispId(67120177)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(67120178)]
        Vertex StopVertex
        {
            [DispId(67120178)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// GeometryType reports the curve kind as an enum, so a caller can check it before casting
        /// the untyped Geometry value below.
        /// </summary>
        [DispId(67120192)]
        CurveTypeEnum GeometryType
        {
            [DispId(67120192)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Geometry comes back as a bare IDispatch object, so a concrete interface such as Line
        /// must be obtained by a cast or by late binding. A wrong cast fails at run time, not at
        /// compile time.
        /// </summary>
        [DispId(67120187)]
        object Geometry
        {
            [DispId(67120187)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
    
    /// <summary>
    /// For an enum, the TypeIdentifier carries a scope GUID and the full type name, which is how it
    /// is matched for type equivalence. The member values are passed straight through to COM and
    /// must not be renumbered.
    /// </summary>
    [TypeIdentifierAttribute("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.EventTimingEnum")]
    [Guid("0B18EEF4-8293-11D2-B770-0060B0F159EF")]
    public enum EventTimingEnum
    {
        
        kBefore = 4097,
        
        kAfter = 4098,
        
        kAbort = 4099,
    }
    
    /// <summary>
    /// AddByDistanceExtent is the only member declared, so this collection exposes that creation
    /// call plus what IEnumerable provides.
    /// </summary>
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("F05DFBBD-F824-48A1-8272-A62F1A524F42")]
    [DefaultMember("Item")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ExtrudeFeatures : System.Collections.IEnumerable
    {
        /// <summary>
        /// Distance and TaperAngle are marshaled as VARIANTs (UnmanagedType.Struct), so a double or
        /// another boxed value can be passed. TaperAngle is Optional; a C# caller that omits it
        /// sends a missing-argument value rather than zero.
        /// </summary>
        [DispId(83910913)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ExtrudeFeature AddByDistanceExtent([In(), MarshalAs(UnmanagedType.Interface)] Profile Profile, [In(), MarshalAs(UnmanagedType.Struct)] object Distance, [In()] PartFeatureExtentDirectionEnum ExtentDirection, [In()] PartFeatureOperationEnum Operation, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object TaperAngle);
    }
    
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("5DF8608B-6B16-11D3-B794-0060B0F159EF")]
    [DefaultMember("Type")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Face
    {
        [DispId(0)]
        ObjectTypeEnum Type
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(67119421)]
        PartFeature CreatedByFeature
        {
            [DispId(67119421)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// SurfaceType can be checked before casting the untyped Geometry property below, in the
        /// same way as GeometryType on Edge.
        /// </summary>
        [DispId(67119415)]
        SurfaceTypeEnum SurfaceType
        {
            [DispId(67119415)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(67119422)]
        object Geometry
        {
            [DispId(67119422)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(2130706452)]
        AttributeSets AttributeSets
        {
            [DispId(2130706452)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Tolerance goes in by value, and the two counts and three arrays come back as out
        /// parameters. The arrays arrive as SAFEARRAYs of VT_R8 and VT_I4 and are converted into
        /// new managed double[] and int[] arrays, so the caller must read the values from the
        /// variables after the call.
        /// </summary>
        [DispId(2130706464)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CalculateFacets([In()] double Tolerance, out int VertexCount, out int FacetCount, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_R8)] out double[] VertexCoordinates, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_R8)] out double[] NormalVectors, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] VertexIndices);

        /// <summary>
        /// Appearance is read-write. The setter passes the Asset as a COM interface pointer, so the
        /// assignment is applied to the server object rather than to a local copy.
        /// </summary>
        [DispId(67119440)]
        Asset Appearance
        {
            [DispId(67119440)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(67119440)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }
    
    /// <summary>
    /// FaceCollection is mutable: Add puts an object in, Clear empties it, and Count reports the
    /// size after either call.
    /// </summary>
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("24B7B991-46D9-45F8-82CD-05212ECFC6DD")]
    [DefaultMember("Item")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface FaceCollection : System.Collections.IEnumerable
    {
        [DispId(2130706438)]
        int Count
        {
            [DispId(2130706438)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Add takes a plain object and marshals it as IDispatch, so any COM object compiles here;
        /// whether the server accepts a given object is only decided when the call is made.
        /// </summary>
        [DispId(2130706446)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Add([In()] [MarshalAs(UnmanagedType.IDispatch)] object Object);

        [DispId(2130706456)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Clear();
    }
    
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("46AEA72B-4302-11D4-B7AB-0060B0F159EF")]
    [DefaultMember("Type")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface FaceProxy
    {
        [DispId(0)]
        ObjectTypeEnum Type
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// NativeObject returns the underlying Face, and ContainingOccurrence returns the
        /// ComponentOccurrence through which the proxy reaches that face; both values come from the
        /// server on each read.
        /// </summary>
        [DispId(67114033)]
        Face NativeObject
        {
            [DispId(67114033)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(67114035)]
        ComponentOccurrence ContainingOccurrence
        {
            [DispId(67114035)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("5DF8608A-6B16-11D3-B794-0060B0F159EF")]
    [DefaultMember("Type")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface FaceShell
    {
        [DispId(0)]
        ObjectTypeEnum Type
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Faces returns the collection for this shell, which is enumerated through
        /// Faces.GetEnumerator below. RangeBox returns a Box interface.
        /// </summary>
        [DispId(67119153)]
        Faces Faces
        {
            [DispId(67119153)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(67119159)]
        Box RangeBox
        {
            [DispId(67119159)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("5DF86091-6B16-11D3-B794-0060B0F159EF")]
    [DefaultMember("Item")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface FaceShells : System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. EnumeratorToEnumVariantMarshaler turns the
        /// server's IEnumVARIANT into a .NET IEnumerator so that foreach works. The new modifier
        /// hides the inherited IEnumerable.GetEnumerator, so member lookup on this interface finds
        /// the marshaled version.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cus" +
            "tomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("5DF86092-6B16-11D3-B794-0060B0F159EF")]
    [DefaultMember("Item")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Faces : System.Collections.IEnumerable
    {
        /// <summary>
        /// Uses the same DISPID_NEWENUM and custom marshaler pattern as FaceShells, giving foreach
        /// over the faces returned by FaceShell.Faces.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cus" +
            "tomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("DBB345F5-06CB-4B20-96B8-C47EF589ECBE")]
    [DefaultMember("Type")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface GeneralOptions
    {
        /// <summary>
        /// Show3DIndicator is a read-write flag; both accessors go through IDispatch, so setting it
        /// writes straight to the server's option.
        /// </summary>
        [DispId(50386693)]
        bool Show3DIndicator
        {
            [DispId(50386693)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(50386693)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(0)]
        ObjectTypeEnum Type
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// The values of this enum flow through HardwareOptions.GraphicsSettingType below and are
    /// exchanged with the server unchanged.
    /// </summary>
    [TypeIdentifierAttribute("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.GraphicsSettingTypeEnum")]
    [Guid("3387CA7A-8378-4436-8187-3A2B026D62E5")]
    public enum GraphicsSettingTypeEnum
    {
        
        kQualityGraphicsSetting = 91649,
        
        kPerformanceGraphicsSetting = 91650,
        
        kCompatibilityGraphicsSetting = 91651,
        
        kConservativeGraphicsSetting = 91652,
    }
    
    /// <summary>
    /// There is no DefaultMember on this interface because none of its members uses DispId 0; the
    /// same holds for HardwareOptions and LightingStyle.
    /// </summary>
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("A12C6DFA-6381-41A2-9037-13AFE5B1EFBD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface GroundPlaneSettings
    {
        [DispId(50435585)]
        bool AutoResize
        {
            [DispId(50435585)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(50435585)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(50435587)]
        bool DisplayGridLines
        {
            [DispId(50435587)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(50435587)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
    }
    
    /// <summary>
    /// These codes are exchanged with the server as raw integers, so a value outside the three
    /// listed ones passes through unchecked.
    /// </summary>
    [TypeIdentifierAttribute("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.HandlingCodeEnum")]
    [Guid("70109AAE-63C1-11D2-B78B-0060B0EC020B")]
    public enum HandlingCodeEnum
    {
        
        kEventHandled = 513,
        
        kEventNotHandled = 514,
        
        kEventCanceled = 515,
    }
    
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("9A19AF07-A6BF-43AA-ABF3-870CA1CF329F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface HardwareOptions
    {
        /// <summary>
        /// The getter and the setter share one DispId and differ only in the kind of dispatch call,
        /// as with every read-write property in this file.
        /// </summary>
        [DispId(50406662)]
        GraphicsSettingTypeEnum GraphicsSettingType
        {
            [DispId(50406662)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(50406662)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
    }
    
    [TypeIdentifierAttribute("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.IOMechanismEnum")]
    [Guid("6BA435D1-BBD6-11D4-8DE6-0010B541CAA8")]
    public enum IOMechanismEnum
    {
        
        kUnspecifiedIOMechanism = 13057,
        
        kDataDropIOMechanism = 13058,
        
        kFileBrowseIOMechanism = 13059,
        
        kPasteSpecialIOMechanism = 13060,
    }
    
    [TypeIdentifierAttribute("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.InferredTypeEnum")]
    [Guid("3CBE8AAF-3D92-11D5-8DEE-0010B541CAA8")]
    public enum InferredTypeEnum
    {
        
        kNoInference = 24833,
        
        kInferredLine = 24834,
        
        kInferredPoint = 24835,
    }
    
    /// <summary>
    /// Delegate types for COM event sinks carry the same scoped TypeIdentifier as the enums, so
    /// they are treated as equivalent to identically identified delegates elsewhere. OnTerminate
    /// takes no arguments.
    /// </summary>
    [TypeIdentifierAttribute("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.InteractionEventsSink_OnTerminateEventHandler")]
    public delegate void InteractionEventsSink_OnTerminateEventHandler();
    
    /// <summary>
    /// OnKeyUp passes the key code as an int and the modifier state as a ShiftStateEnum; both
    /// parameters are in-only.
    /// </summary>
    [TypeIdentifierAttribute("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.KeyboardEventsSink_OnKeyUpEventHandler")]
    public delegate void KeyboardEventsSink_OnKeyUpEventHandler([In()] int Key, [In()] ShiftStateEnum ShiftKeys);
    
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("9DACF05E-4734-4D7E-986A-EE320F8A85C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface LightingStyle
    {
        /// <summary>
        /// Name is marshaled as a BSTR in both directions, and the setter sends the new string to
        /// the server's style object.
        /// </summary>
        [DispId(50402049)]
        string Name
        {
            [DispId(50402049)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(50402049)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
    
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("A5B827BD-83C7-4CCA-8DCA-06CD10C2237E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface LightingStyles : System.Collections.IEnumerable
    {
        /// <summary>
        /// The indexer has DispId 0, which makes it the collection's default member. Index is
        /// marshaled as a VARIANT, so either a number or a string can be passed, and the server
        /// decides how to interpret it.
        /// </summary>
        [DispId(0)]
        LightingStyle this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(2130706438)]
        int Count
        {
            [DispId(2130706438)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// DefaultMember points at GetLineData, the method with DispId 0, so here the default member is
    /// a method rather than a property.
    /// </summary>
    [TypeIdentifierAttribute()]
    [ComImport()]
    [Guid("CB69F178-558E-11D3-B793-0060B0F159EF")]
    [DefaultMember("GetLineData")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Line
    {
        /// <summary>
        /// Both arrays are ref and marked In/Out. The caller's arrays go to the server as
        /// SAFEARRAYs of doubles, and the returned SAFEARRAYs replace the caller's array
        /// references, so any other reference to an array that was passed in is not updated.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void GetLineData([In()] [Out()] [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_R8)] ref double[] RootPoint, [In()] [Out()] [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_R8)] ref double[] Direction);

        /// <summary>
        /// Direction is read-write. The setter sends a UnitVector interface, which changes the
        /// line's direction on the server object.
        /// </summary>
        [DispId(67111988)]
        UnitVector Direction
        {
            [DispId(67111988)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(67111988)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Evaluator returns a CurveEvaluator interface for this line, fetched from the server on
        /// each read.
        /// </summary>
        [DispId(67111989)]
        CurveEvaluator Evaluator
        {
            [DispId(67111989)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
