/*
 * Declares COM interop views of Inventor automation objects: assembly documents, assets, attribute
 * sets, bounding boxes, cameras and circles, plus the enums and the event-handler delegate their
 * members use. None of these types has a body; each member is a late-bound call made through
 * IDispatch by its DispId, with strings carried as BSTR and loosely typed arguments as VARIANT.
 * The TypeIdentifier attributes make the runtime treat each declaration as the same type as the
 * server's interop type with a matching GUID, or matching scope and name. That is what lets an
 * object returned by one member be passed straight into another.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Inventor
{
    /// <summary>
    /// The Guid must equal the server's interface ID for type equivalence to hold. Because the
    /// interface is IDispatch-only, every call is resolved by DispId, so each DispId below must
    /// match the server's number exactly. DefaultMember and DispId(0) together make Type the
    /// default value member.
    /// </summary>
    [Guid("29F0D465-C114-11D2-B77F-0060B0F159EF")]
    [DefaultMember("Type")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface AssemblyDocument
    {
        /// <summary>
        /// DispId 0 is the standard DISPID_VALUE slot, which is why Type doubles as the object's
        /// default member.
        /// </summary>
        [DispId(0)]
        ObjectTypeEnum Type { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

        [DispId(50332161)]
        string DisplayName
        {
            // The getter and setter share one DispId; IDispatch tells a property read from a write
            // by its invoke flags, not by a separate ID.
            [DispId(50332161)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            // The value is sent as a BSTR and marked In only, so nothing is copied back into the
            // caller's string.
            [DispId(50332161)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }

        [DispId(50332162)]
        string FullFileName
        {
            [DispId(50332162)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(50332162)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }

        [DispId(50332164)]
        Views Views { [DispId(50332164), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// PreserveSig together with InternalCall marks each accessor as implemented by the
        /// runtime's COM interop layer rather than by managed code.
        /// </summary>
        [DispId(50332166)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Activate();

        /// <summary>
        /// C# callers who omit SkipSave send false; whatever the server then does about saving is
        /// decided on its side.
        /// </summary>
        [DispId(50332167)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Close([In] bool SkipSave = false);

        [DispId(50332169)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Save();

        /// <summary>
        /// Both arguments are required here. The name is marshalled as a BSTR, and the flag is a
        /// plain bool with no default.
        /// </summary>
        [DispId(50332170)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SaveAs([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] bool SaveCopyAs);

        [DispId(50332191)]
        PropertySets PropertySets { [DispId(50332191), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(50332206)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Update();

        /// <summary>
        /// The returned definition arrives as an interface pointer wrapped in a runtime-callable
        /// wrapper, so it can be handed to any member that takes the same type.
        /// </summary>
        [DispId(100663554)]
        AssemblyComponentDefinition ComponentDefinition { [DispId(100663554), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Read and write both travel as COM interface pointers, so a style object obtained from
        /// LightingStyles can be assigned back here.
        /// </summary>
        [DispId(100663563)]
        LightingStyle ActiveLightingStyle
        {
            [DispId(100663563)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(100663563)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [param: In]
            set;
        }

        [DispId(100663564)]
        LightingStyles LightingStyles { [DispId(100663564), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(100663566)]
        ObjectVisibility ObjectVisibility { [DispId(100663566), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(100663567)]
        DisplaySettings DisplaySettings { [DispId(100663567), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Inheriting IEnumerable lets foreach walk an asset's values through the runtime's COM
    /// enumerator mapping; the items come out typed as object and must be cast.
    /// </summary>
    [Guid("766A9447-A604-43C8-9393-2D2709837D1E")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Asset : IEnumerable
    {
        /// <summary>
        /// UnmanagedType.Struct marshals the index as a VARIANT, so either a number or a string can
        /// be passed; which kinds the server accepts is decided there.
        /// </summary>
        [DispId(0)]
        AssetValue this[
          [In]
          [MarshalAs(UnmanagedType.Struct)]
          object Index] { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(50448645)]
        string DisplayName
        {
            [DispId(50448645)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(50448645)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }

        /// <summary>
        /// Optional without a default lets C# callers leave the name out, in which case
        /// Type.Missing is sent and reaches the server as a "parameter not found" VARIANT.
        /// </summary>
        [DispId(50448646)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Asset Duplicate([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object NewDisplayName);

        [DispId(50448650)]
        string Name { [DispId(50448650), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// Equivalence for this enum is keyed on the scope GUID plus the exact name
    /// "Inventor.AssetTypeEnum", so renaming it or moving it out of the namespace breaks the match.
    /// The values go over the wire as integers and must equal the server's numbers.
    /// </summary>
    [Guid("A65DABCF-BC77-4061-94F2-3E2193233A69")]
    [TypeIdentifier("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.AssetTypeEnum")]
    public enum AssetTypeEnum
    {
        kAssetTypeAppearance = 99073,
        kAssetTypeMaterial = 99074,
        kAssetTypePhysicalProperties = 99075,
        kAssetTypeUnknown = 99076,
    }

    [Guid("7289A75E-C37E-468C-904F-B2BADC61F272")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Assets : IEnumerable
    {
        /// <summary>
        /// Count is read like any other dispatch property and returns a 32-bit int.
        /// </summary>
        [DispId(2130706438)]
        int Count { [DispId(2130706438), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

        [DispId(0)]
        Asset this[
          [In]
          [MarshalAs(UnmanagedType.Struct)]
          object Index] { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// AssetType and LocalType are required, while Reserved and DisplayName are optional
        /// VARIANTs that receive Type.Missing when they are omitted. The new asset comes back as an
        /// interface pointer.
        /// </summary>
        [DispId(50448129)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Asset Add(
          [In] AssetTypeEnum AssetType,
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string LocalType,
          [In]
          [Optional]
          [MarshalAs(UnmanagedType.Struct)]
          object Reserved,
          [In]
          [Optional]
          [MarshalAs(UnmanagedType.Struct)]
          object DisplayName);
    }

    /// <summary>
    /// Like AssemblyDocument, this interface makes Type its DispId 0 default member.
    /// </summary>
    [Guid("BC3487BB-F349-4A6C-9F72-D8C62CBADE6B")]
    [DefaultMember("Type")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Attribute
    {
        [DispId(0)]
        ObjectTypeEnum Type { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Value is a VARIANT both ways. Reading it yields a boxed value whose runtime type depends
        /// on what was stored, and writing boxes whatever is assigned.
        /// </summary>
        [DispId(50352642)]
        object Value
        {
            [DispId(50352642)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(50352642)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }
    }

    [Guid("EFA08B24-F116-4751-90FA-46ADE09BF0B3")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface AttributeSet : IEnumerable
    {
        [DispId(50352385)]
        string Name
        {
            [DispId(50352385)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(50352385)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }

        [DispId(0)]
        Attribute this[
          [In]
          [MarshalAs(UnmanagedType.Struct)]
          object Index] { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// ValueType and Value are passed separately; these declarations impose no check that the
        /// boxed Value matches the enum member given.
        /// </summary>
        [DispId(50352386)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Attribute Add(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string AttributeName,
          [In] ValueTypeEnum ValueType,
          [In]
          [MarshalAs(UnmanagedType.Struct)]
          object Value);

        [DispId(50352389)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();
    }

    [Guid("790B4EB3-7947-4D08-9510-372E93A24CF1")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface AttributeSets : IEnumerable
    {
        [DispId(2130706438)]
        int Count { [DispId(2130706438), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

        [DispId(0)]
        AttributeSet this[
          [In]
          [MarshalAs(UnmanagedType.Struct)]
          object Index] { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// This is an indexed property exposed as a method, because C# cannot declare named
        /// properties with parameters. Callers write get_NameIsUsed(name) and receive a bool.
        /// </summary>
        [DispId(50352129)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool get_NameIsUsed(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string AttributeSetName);

        /// <summary>
        /// CopyWithOwner defaults to false, so a call with only a name sends false for it.
        /// </summary>
        [DispId(50352130)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AttributeSet Add(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string AttributeSetName,
          [In] bool CopyWithOwner = false);
    }

    /// <summary>
    /// These enum values, like the others here, are fixed numbers the server compares against; add
    /// or change one only to mirror the server's own table.
    /// </summary>
    [Guid("E23B26FE-0E20-4709-8EDF-0A90518AE9B3")]
    [TypeIdentifier("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.BackgroundTypeEnum")]
    public enum BackgroundTypeEnum
    {
        kOneColorBackgroundType = 52737,
        kGradientBackgroundType = 52738,
        kImageBackgroundType = 52739,
    }

    /// <summary>
    /// The two corner points are read and written as interface pointers, so changing a corner means
    /// assigning a Point object rather than editing coordinates in place.
    /// </summary>
    [Guid("5DF86062-6B16-11D3-B794-0060B0F159EF")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Box
    {
        [DispId(67115315)]
        Point MinPoint
        {
            [DispId(67115315)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(67115315)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [param: In]
            set;
        }

        [DispId(67115316)]
        Point MaxPoint
        {
            [DispId(67115316)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(67115316)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [param: In]
            set;
        }
    }


    /// <summary>
    /// Handlers for the button's execute event must have exactly this signature. Context arrives as
    /// a COM interface pointer, and its type identity comes from the same scope-and-name scheme the
    /// enums use.
    /// </summary>
    [TypeIdentifier("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.ButtonDefinitionSink_OnExecuteEventHandler")]
    public delegate void ButtonDefinitionSink_OnExecuteEventHandler([In] [MarshalAs(UnmanagedType.Interface)] NameValueMap Context);

    /// <summary>
    /// Equivalence is keyed on the scope GUID plus the name "Inventor.ButtonDisplayEnum", so that
    /// name string and the numeric values must stay as they are.
    /// </summary>
    [Guid("CC58B815-103F-42FD-89A4-91DACFAD198D")]
    [TypeIdentifier("D98A091D-3A0F-4C3E-B36E-61F62068D488", "Inventor.ButtonDisplayEnum")]
    public enum ButtonDisplayEnum
    {
        kNoTextWithIcon = 43009, // 0x0000A801
        kAlwaysDisplayText = 43010, // 0x0000A802
        kDisplayTextInLearningMode = 43011, // 0x0000A803
    }
    /// <summary>
    /// Eye, Target and UpVector are each read and written as interface pointers under their own
    /// DispIds.
    /// </summary>
    [Guid("9C88D3AD-C3EB-11D3-B79E-0060B0F159EF")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Type")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Camera
    {
        [DispId(0)]
        ObjectTypeEnum Type { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

        [DispId(50345483)]
        Point Eye
        {
            [DispId(50345483)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(50345483)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [param: In]
            set;
        }

        [DispId(50345484)]
        Point Target
        {
            [DispId(50345484)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(50345484)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [param: In]
            set;
        }

        /// <summary>
        /// The up direction is typed UnitVector, not Point, so only a UnitVector object can be
        /// assigned to it.
        /// </summary>
        [DispId(50345485)]
        UnitVector UpVector
        {
            [DispId(50345485)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(50345485)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [param: In]
            set;
        }

        /// <summary>
        /// Apply takes no arguments and returns nothing, so any failure can only surface as an
        /// exception from the dispatch call.
        /// </summary>
        [DispId(50345481)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Apply();
    }

    /// <summary>
    /// Circle exposes only its radius through IDispatch.
    /// </summary>
    [Guid("49CB4BB5-872A-11D3-8524-0060B0F0B5B7")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Circle
    {
        /// <summary>
        /// A double maps directly to the VARIANT double type, so neither accessor needs a MarshalAs
        /// attribute.
        /// </summary>
        [DispId(67115573)]
        double Radius
        {
            [DispId(67115573)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [DispId(67115573)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
    }
}
