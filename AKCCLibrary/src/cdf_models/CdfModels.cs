/*
 * Declares plain data shapes for the contents of a file in a format called CDF. The shapes are
 * alarms, engineering units, enumerations, groups, a header, parameters and I/O assignments, plus
 * flatter "tbl" row shapes that repeat many of the same fields. Every type is nested inside
 * CdfModels and holds only auto-properties, so there is no parsing, validation or shared state
 * here. Any filling, copying or cross-referencing between these objects happens in calling code.
 * Nothing sets a property's initial value, so lists and strings start as null and numbers start as
 * 0 until a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace AKCCLibrary.cdf_models
{
    /// <summary>
    /// Only the outer class carries the coverage exclusion, so coverage tools skip it when
    /// measuring tests.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class CdfModels
    {

        /// <summary>
        /// The empty constructor builds an object with no state; the outer class is useful only as
        /// a namespace-like container, and the nested types are reached as CdfModels.Alarms,
        /// CdfModels.Parameters and so on.
        /// </summary>
        public CdfModels() { }

        /// <summary>
        /// Despite its name this class holds no parsing code; it is the root container whose
        /// properties gather one list per section plus a single Header.
        /// </summary>
        public class CDFFileParser
        {
            /// <summary>
            /// Each list property starts as null, not empty, so a reader must check for null before
            /// iterating a section that was never assigned.
            /// </summary>
            public List<Alarms> Alarms { get; set; }
            public List<EngUnitTypes> EngUnitTypes { get; set; }
            public List<Enumerations> Enumerations { get; set; }
            public List<Groups> Groups { get; set; }
            /// <summary>
            /// Header is a single object rather than a list, so a file holds exactly one header
            /// record or none (null).
            /// </summary>
            public Header Header { get; set; }
            public List<OpenTags> OpenTags { get; set; }
            public List<Parameters> Parameters { get; set; }
            public List<VirtualIO> VirtualIO { get; set; }
            public List<IOConfig> IOConfig { get; set; }
        }


        /// <summary>
        /// Groups a language code, an English language name and an ordered list of phrases; nothing
        /// in this file indexes into Phrases.
        /// </summary>
        public class Helps
        {
            public string Language { get; set; }
            public string LangNameEng { get; set; }
            public List<string> Phrases { get; set; }
        }

        /// <summary>
        /// Alarm entries pair a display Label and Text with int indices; the index fields are plain
        /// ints with no lookup here, so an index with no matching entry is kept as is, and an unset
        /// index reads as 0.
        /// </summary>
        public class Alarms
        {
            public int Idx { get; set; }
            public int UniqueID { get; set; }
            public int VisibilityIdx { get; set; }
            public int Cid { get; set; }
            public int Vid { get; set; }
            public int Bit { get; set; }
            /// <summary>
            /// Holds the item references an alarm carries; null until assigned.
            /// </summary>
            public List<AlarmValuesItemIdx> AlarmValuesItemIdx { get; set; }
            public int CustomTextIdx { get; set; }
            public string Label { get; set; }
            public string Text { get; set; }
            public int TextIdx { get; set; }
            public string Text2 { get; set; }
            public int HelpTextIdx { get; set; }
            public int GroupIdx { get; set; }
        }

        /// <summary>
        /// Factor and Offset are float, so unit conversion values keep only float precision (about
        /// seven significant digits).
        /// </summary>
        public class EngUnitTypes
        {
            public int Idx { get; set; }
            public string Text { get; set; }
            public int TextIdx { get; set; }
            public int UniqueID { get; set; }
            public float Factor { get; set; }
            public float Offset { get; set; }
        }

        /// <summary>
        /// An enumeration is an index plus its list of label/value entries.
        /// </summary>
        public class Enumerations
        {
            public int Idx { get; set; }
            public List<EnumerationValues> Values { get; set; }
        }

        public class EnumerationValues
        {
            public string Label { get; set; }
            public string Text { get; set; }
            public int TextIdx { get; set; }
            /// <summary>
            /// Value is the int stored for this choice, separate from Label and Text, which are
            /// what a user would read.
            /// </summary>
            public int Value { get; set; }
            public int VisibilityIdx { get; set; }
        }
        /// <summary>
        /// A group has a read access level and an ordered list of Items, each naming an item type
        /// and index.
        /// </summary>
        public class Groups
        {
            public int AccLevelR { get; set; }
            public int CustomTextIdx { get; set; }
            public int Idx { get; set; }
            public List<Items> Items { get; set; }
            public string Label { get; set; }
            public string Text { get; set; }
            public int TextIdx { get; set; }
            public int VisibilityIdx { get; set; }
        }

        /// <summary>
        /// Items identifies a member only by the pair ItemType and Index; the pair is not checked
        /// against any other list.
        /// </summary>
        public class Items
        {
            public int Index { get; set; }
            public string ItemType { get; set; }
        }
        /// <summary>
        /// Carries both Index and Idx as separate ints, so code filling it must set each one;
        /// neither is derived from the other.
        /// </summary>
        public class AlarmValuesItemIdx
        {
            public string ItemType { get; set; }
            public int Index { get; set; }
            public int Idx { get; set; }
        }

        /// <summary>
        /// CDFVer and CDFFormat are strings while SWVersion is an int, so version comparisons
        /// differ by field: numeric for SWVersion, text for the others.
        /// </summary>
        public class Header
        {
            public string AppType { get; set; }
            /// <summary>
            /// CodeNumbers is null until assigned; each entry pairs a code string with a name and
            /// text.
            /// </summary>
            public List<CodeNumbers> CodeNumbers { get; set; }
            public int ConfigLockVarIdx { get; set; }
            public string Description { get; set; }
            public int DescriptionIdx { get; set; }
            public int SWVersion { get; set; }
            public string Name { get; set; }
            public string CDFFormat { get; set; }
            public string CDFVer { get; set; }
        }
        public class CodeNumbers
        {
            public string CodeNumber { get; set; }
            public string Text { get; set; }
            public int TextIdx { get; set; }
            public string Name { get; set; }
        }
        public class OpenTags
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// The richest per-item record; most fields are ints that default to 0, so an unset index
        /// cannot be told apart from a real index 0.
        /// </summary>
        public class Parameters
        {
            public int Idx { get; set; }
            public int UniqueID { get; set; }
            public int VisibilityIdx { get; set; }
            public int EngUnitIdx { get; set; }
            public int StorageType { get; set; }
            public string DataType { get; set; }
            public int AccLevelR { get; set; }
            public int AccLevelW { get; set; }
            public int EnumIdx { get; set; }
            public int Scale10E { get; set; }
            public int Decimals { get; set; }
            public string ItemType { get; set; }
            public string CopyType { get; set; }
            /// <summary>
            /// Default and Min are double but Max is float, so a Max value is rounded to float
            /// precision when stored; for example, 0.1 is held as roughly 0.100000001.
            /// </summary>
            public double Default { get; set; }
            public double Min { get; set; }
            public float Max { get; set; }
            /// <summary>
            /// Each dynamic limit appears twice: DynMin and DynMax as strings and DynMinIdx and
            /// DynMaxIdx as ints, and these are set independently.
            /// </summary>
            public string DynMin { get; set; }
            public string DynMax { get; set; }
            public int DynMinIdx { get; set; }
            public int DynMaxIdx { get; set; }
            public string ItemCategory { get; set; }
            public int Cid { get; set; }
            public int Vid16 { get; set; }
            public int Vid { get; set; }
            public string Label { get; set; }
            public string Text { get; set; }
            public int TextIdx { get; set; }
            public int CustomTextIdx { get; set; }
            public int HelpTextIdx { get; set; }
            /// <summary>
            /// DefaultS holds a text default next to the numeric Default; nothing here keeps the
            /// two consistent.
            /// </summary>
            public string DefaultS { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// A flat row carrying, in one object, fields whose names also appear in Parameters,
        /// Groups, EnumerationValues and EngUnitTypes, so one row can describe a parameter with its
        /// group, enum text and unit conversion.
        /// </summary>
        public class TblParameters
        {
            /// <summary>
            /// Index is a string here, while tblAlarms uses an int Index.
            /// </summary>
            public string Index { get; set; }
            public string MenuCode { get; set; }
            public string ParameterName { get; set; }
            public string DanishName { get; set; }
            public int PNU { get; set; }
            public double Default { get; set; }
            public float Max { get; set; }

            public double Min { get; set; }

            public string DynMax { get; set; }
            public string DynMin { get; set; }
            /// <summary>
            /// DynMaxIdx and DynMinIdx are double here but int in Parameters, so copying into this
            /// row widens them without loss.
            /// </summary>
            public double DynMaxIdx { get; set; }
            public double DynMinIdx { get; set; }
            public string ItemCategory { get; set; }
            public int Scale { get; set; }
            public int Decimals { get; set; }
            public string ItemType { get; set; }
            public string CopyType { get; set; }
            public int ExpScale { get; set; }
            public int VisibilityIdx { get; set; }
            public int GroupVisibilityIdx { get; set; }
            public int HelpIdx { get; set; }
            public int TextIdx { get; set; }
            public string EnumIndex { get; set; }
            public string GroupId { get; set; }
            public string EnumId { get; set; }
            public string EnumValue { get; set; }
            public string EnumDanishValue { get; set; }
            public string EnumVisibility { get; set; }
            public string Units { get; set; }
            public string GroupName { get; set; }
            public string GroupCode { get; set; }
            public string ReadOnly { get; set; }
            public int AccLevelR { get; set; }
            public int AccLevelW { get; set; }
            public string Datatype { get; set; }
            public string Help { get; set; }
            public int UniqueID { get; set; }
            public int StorageType { get; set; }
            public int BitPosition { get; set; }
            public float Factor { get; set; }
            public float Offset { get; set; }
            /// <summary>
            /// EngUnitUniqueId is float while EngUnitTypes.UniqueID is int; large ids above
            /// 16,777,216 may not survive that conversion exactly.
            /// </summary>
            public float EngUnitUniqueId { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// A reduced form of TblParameters; its scale property is lowercase, and because C# names
        /// are case-sensitive, code mapping between the two must name Scale and scale separately.
        /// </summary>
        public class tblParametersSub
        {
            public string Index { get; set; }
            public string MenuCode { get; set; }
            public string ParameterName { get; set; }
            public int PNU { get; set; }
            public double  Default { get; set; }
            public float Max { get; set; }

            public double Min { get; set; }

            public double DynMaxIdx { get; set; }
            public double DynMinIdx { get; set; }
            public string ItemCategory { get; set; }
            public int scale { get; set; }
            public int Decimals { get; set; }
            public int VisibilityIdx { get; set; }
            public string EnumIndex { get; set; }
            public string EnumValue { get; set; }
            public string Units { get; set; }
            public string GroupName { get; set; }
            public string GroupCode { get; set; }
            public string ReadOnly { get; set; }
            public int AccLevelR { get; set; }
            public int AccLevelW { get; set; }
            public string Datatype { get; set; }
            public string Help { get; set; }
        }

        /// <summary>
        /// An alarm row in the same flat style as TblParameters, with BitPosition and StorageType
        /// alongside range and access fields.
        /// </summary>
        public class tblAlarms
        {
            public int Index { get; set; }
            public string MenuCode { get; set; }
            public string ParameterName { get; set; }
            public int PNU { get; set; }
            public double Default { get; set; }
            public float Max { get; set; }
            public double Min { get; set; }
            public string DynMax { get; set; }
            public string DynMin { get; set; }
            public int VisibilityIdx { get; set; }
            public int HelpIdx  { get; set; }
            public int TextIdx { get; set; }
            public string Units { get; set; }
            public string GroupName { get; set; }
            public string GroupCode { get; set; }
            public string ReadOnly { get; set; }
            public int AccLevelR { get; set; }
            public int AccLevelW { get; set; }
            public string Datatype { get; set; }
            public string Help { get; set; }
            public int BitPosition { get; set; }
            public int UniqueID { get; set; }
            public string ItemType { get; set; }
            public string CopyType { get; set; }

            public int StorageType { get; set; }

        }

        /// <summary>
        /// One virtual I/O function entry; ParamIdx and the other *Idx fields are plain ints with
        /// no lookup done here.
        /// </summary>
        public class VirtualIO
        {
            public int Idx { get; set; }
            /// <summary>
            /// IOCategory is an int, not the IOCategory enum below, so a caller casts it to read a
            /// category, for example (IOCategory)2 gives AO.
            /// </summary>
            public int IOCategory { get; set; }
            public int FunctionID { get; set; }
            public int ParamIdx { get; set; }
            public int OverrideVarIdx { get; set; }
            public int CalibrateVarIdx { get; set; }
            public int SupportedINType { get; set; }
            public int SupportedOUTType { get; set; }
            public int DefIOTypeIdx { get; set; }
            public int DefMin { get; set; }
            public int DefMax { get; set; }
            public int Priority { get; set; }
            public int PreferredPinIdx { get; set; }
        }

        /// <summary>
        /// A physical pin entry whose *VarIdx fields are ints pointing at variables by index; an
        /// unset one reads as 0.
        /// </summary>
        public class IOConfig
        {
            public int Idx { get; set; }
            public int IOCategory { get; set; }
            public string PinName { get; set; }
            public int IOTypeVarIdx { get; set; }
            public int IOFunctionVarIdx { get; set; }
            public int OverrideVarIdx { get; set; }
            public int CalibrateVarIdx { get; set; }
            public int DynMinVarIdx { get; set; }
            public int DynMaxVarIdx { get; set; }
            public int StatusVarIdx { get; set; }
            public int SupportedINVarIdx { get; set; }
            public int SupportedOUTVarIdx { get; set; }
        }

        /// <summary>
        /// Holds the same fields and types as VirtualIO, except that Idx becomes Index and ParamIdx
        /// becomes ParamIndex, so a copy between them must rename those two.
        /// </summary>
        public class tblVirtualIO
        {
            public int Index { get; set; }
            public int IOCategory { get; set; }
            public int FunctionID { get; set; }
            public int ParamIndex { get; set; }
            public int OverrideVarIdx { get; set; }
            public int CalibrateVarIdx { get; set; }
            public int SupportedINType { get; set; }
            public int SupportedOUTType { get; set; }
            public int DefIOTypeIdx { get; set; }
            public int DefMin { get; set; }
            public int DefMax { get; set; }
            public int Priority { get; set; }
            public int PreferredPinIdx { get; set; }
        }

        /// <summary>
        /// Has the same property names and types as IOConfig, so values can be copied field for
        /// field.
        /// </summary>
        public class tblIOConfig
        {
            public int Idx { get; set; }
            public int IOCategory { get; set; }
            public string PinName { get; set; }
            public int IOTypeVarIdx { get; set; }
            public int IOFunctionVarIdx { get; set; }
            public int OverrideVarIdx { get; set; }
            public int CalibrateVarIdx { get; set; }
            public int DynMinVarIdx { get; set; }
            public int DynMaxVarIdx { get; set; }
            public int StatusVarIdx { get; set; }
            public int SupportedINVarIdx { get; set; }
            public int SupportedOUTVarIdx { get; set; }
        }
        /// <summary>
        /// Only NotSpecified is given a number; the rest count up by one from it, giving AI = 1, AO
        /// = 2, DI = 3, DO = 4. Casting an int outside 0 to 4 still succeeds and yields an unnamed
        /// value.
        /// </summary>
        public enum IOCategory
        {
            NotSpecified = 0,
            AI,
            AO,
            DI,
            DO
        }

    }
}
