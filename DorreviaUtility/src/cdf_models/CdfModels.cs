/*
 * Plain data classes, with no methods, that hold the contents of a JSON configuration document and
 * flatter row shapes built from it. CDFFileParser is the root: a deserializer fills its Header and
 * its lists of alarms, engineering units, enumerations, groups, open tags, parameters, virtual IO
 * and IO config, each an instance of a nested class below. Records point at each other only
 * through integer fields such as Idx, TextIdx and EnumIdx, never through object references. The
 * Tbl classes repeat fields of Parameters, Alarms, VirtualIO and IOConfig in flat form, and no
 * code in this file copies values between the two sets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using System.Data.SQLite;

namespace Dorrevia.Utility.cdf_models
{
    /// <summary>
    /// The attribute sits on the outer class only, and every model here is nested inside it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CdfModels
    {
        /// <summary>
        /// With Newtonsoft, a property whose key is missing from the JSON keeps its default, so any
        /// of these lists or Header can be null after deserialization and must be checked before a
        /// loop.
        /// </summary>
        public class CDFFileParser
        {
            /// <summary>
            /// Each list holds records in document order, and nothing here enforces unique Idx or
            /// UniqueID values, so a duplicate Idx survives as two entries.
            /// </summary>
            public List<Alarms> Alarms { get; set; }
            public List<EngUnitTypes> EngUnitTypes { get; set; }
            public List<Enumerations> Enumerations { get; set; }
            public List<Groups> Groups { get; set; }
            public Header Header { get; set; }
            public List<OpenTags> OpenTags { get; set; }
            public List<Parameters> Parameters { get; set; }
            public List<VirtualIO> VirtualIO { get; set; }
            public List<IOConfig> IOConfig { get; set; }
        }

        /// <summary>
        /// Helps is not referenced by CDFFileParser, so it is filled only when it is deserialized
        /// on its own or built by hand.
        /// </summary>
        public class Helps
        {
            public string Language { get; set; }
            public string LangNameEng { get; set; }
            public List<string> Phrases { get; set; }
        }

        /// <summary>
        /// Label, Text, Text2 and Name are separate strings with no rule tying them together, so
        /// each must be read on its own.
        /// </summary>
        public class Alarms
        {
            public int Idx { get; set; }
            public int UniqueID { get; set; }
            public int VisibilityIdx { get; set; }
            public int Cid { get; set; }
            public int Vid { get; set; }
            public int Bit { get; set; }
            public int CustomTextIdx { get; set; }
            public string Label { get; set; }
            public string Text { get; set; }

            /// <summary>
            /// Only TextIdx carries this setting, so a JSON null for it is skipped and the property
            /// stays 0. A null for any other int here has no such handling during deserialization.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public int TextIdx { get; set; }

            public string Text2 { get; set; }           
            public int HelpTextIdx { get; set; }
            public int GroupIdx { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// PriorityIdx is a string, unlike the other Idx fields, so it cannot be compared
            /// numerically without a parse.
            /// </summary>
            public string PriorityIdx { get; set; }
        }
        /// <summary>
        /// Factor and Offset are floats, which hold about seven significant digits, so a factor
        /// like 1.23456789 is stored as roughly 1.234568.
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
        /// Values keeps the JSON order, and nothing here requires the Value fields inside it to be
        /// unique or sorted.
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
            public int Value { get; set; }
            public int VisibilityIdx { get; set; }
        }

        /// <summary>
        /// Items gives the group members as Index plus ItemType pairs, so the same Index can appear
        /// under two different item types.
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
        /// Index alone is ambiguous without ItemType, because index spaces for different kinds of
        /// items can overlap.
        /// </summary>
        public class Items
        {
            public int Index { get; set; }
            public string ItemType { get; set; }
        }
        /// <summary>
        /// This adds Idx to the Index and ItemType pair used by Items, so one instance can hold
        /// both numbers side by side.
        /// </summary>
        public class AlarmValuesItemIdx
        {
            public string ItemType { get; set; }
            public int Index { get; set; }
            public int Idx { get; set; }
        }

        /// <summary>
        /// Header is a single object, not a list, and stays null when the document has no Header
        /// key.
        /// </summary>
        public class Header
        {
            public string AppType { get; set; }
            public List<CodeNumbers> CodeNumbers { get; set; }
            public int ConfigLockVarIdx { get; set; }
            public string Description { get; set; }
            public int DescriptionIdx { get; set; }
            /// <summary>
            /// SWVersion is an int while CDFVer and CDFFormat are strings, so a dotted version text
            /// only fits the string fields.
            /// </summary>
            public int SWVersion { get; set; }
            public string Name { get; set; }
            public string CDFFormat { get; set; }
            public string CDFVer { get; set; }
            public string AppFamilyName { get; set; }
            public string HWType { get; set; }

        }

        /// <summary>
        /// CodeNumber is a string, so leading zeros in a value such as "007" are kept.
        /// </summary>
        public class CodeNumbers
        {
            public string CodeNumber { get; set; }
            public string Text { get; set; }
            public int TextIdx { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Name is the only field, so two OpenTags entries with the same name cannot be told apart.
        /// </summary>
        public class OpenTags
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Numeric bounds are doubles and the scaling fields are ints, so a value of 12.5 with
        /// Decimals 1 is stored as 12.5, not as a scaled 125.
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
            /// Default and DefaultS are separate fields, so a string default can be present while
            /// the numeric Default stays 0.
            /// </summary>
            public double Default { get; set; }
            public double Min { get; set; }
            /// <summary>
            /// Max is a double like Min and Default, so a fractional bound of a parameter with
            /// decimals is read as it stands.
            /// </summary>
            public double Max { get; set; }
            /// <summary>
            /// DynMinIdx and DynMaxIdx are ints here, while TblParameters holds DynMin and DynMax
            /// as strings, so moving values between them needs a conversion step.
            /// </summary>
            public int DynMinIdx { get; set; }
            public int DynMaxIdx { get; set; }
            public string ItemCategory { get; set; }
            public int Cid { get; set; }
            public int Vid { get; set; }
            public string Label { get; set; }
            public string Text { get; set; }
            public int TextIdx { get; set; }
            public int CustomTextIdx { get; set; }
            public int HelpTextIdx { get; set; }
            /// <summary>
            /// DefaultS is a string, so an absent key leaves it null rather than empty.
            /// </summary>
            public string DefaultS { get; set; }
            public string Name { get; set; }

        }

        /// <summary>
        /// Idx becomes a string Index and Scale10E has no field of that name here, so this row is
        /// not a one-to-one copy of Parameters.
        /// </summary>
        public class TblParameters
        {
            /// <summary>
            /// Index is a string in this row but an int in TblAlarms, so joining the two needs a
            /// conversion.
            /// </summary>
            public string Index { get; set; }
            public string MenuCode { get; set; }
            public string ParameterName { get; set; }
            public string DanishName { get; set; }
            public int PNU { get; set; }
            public double Default { get; set; }
            /// <summary>
            /// Max is a float here, so copying a double Parameters.Max into it rounds values above
            /// 2^24. For example, 16777217 becomes 16777216, so exact large bounds do not survive
            /// this row.
            /// </summary>
            public float Max { get; set; }
            public double Min { get; set; }
            public string ItemCategory { get; set; }
            /// <summary>
            /// Scale and ExpScale are both ints with no rule linking them in this file, and neither
            /// is derived from the other here.
            /// </summary>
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
            /// EngUnitUniqueId is a float while EngUnitTypes.UniqueID is an int, so an id above
            /// 2^24 rounds: 16777217 is stored as 16777216.
            /// </summary>
            public float EngUnitUniqueId { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// DynMax and DynMin are strings, so an absent value is null rather than 0.
            /// </summary>
            public string DynMax { get; set; }
            public string DynMin { get; set; }
        }

        /// <summary>
        /// This is a shorter row than TblParameters, without the Factor, Offset, UniqueID and
        /// StorageType fields, so those values are not available from it.
        /// </summary>
        public class TblParametersSub
        {
            public string Index { get; set; }
            public string MenuCode { get; set; }
            public string ParameterName { get; set; }
            public int PNU { get; set; }
            public double Default { get; set; }
            /// <summary>
            /// This is a float like TblParameters.Max, so the same rounding applies when a large
            /// double Max is copied in.
            /// </summary>
            public float Max { get; set; }
            public double Min { get; set; }
            public string ItemCategory { get; set; }
            /// <summary>
            /// Newtonsoft matches property names case-insensitively when it reads, so a "Scale" key
            /// fills this field, but serialization writes the key as "scale".
            /// </summary>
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
            public string Name { get; set; }
        }

        /// <summary>
        /// Alarm rows reuse parameter-style columns such as Default, Max and Min, plus BitPosition
        /// for the bit an alarm occupies.
        /// </summary>
        public class TblAlarms
        {
            /// <summary>
            /// Index is an int here, unlike the string Index in TblParameters and TblParametersSub.
            /// </summary>
            public int Index { get; set; }
            public string MenuCode { get; set; }
            public string ParameterName { get; set; }
            public int PNU { get; set; }
            public double Default { get; set; }
            /// <summary>
            /// Max is a float, so a value above 2^24 rounds when a double is copied in: 16777217 is
            /// stored as 16777216.
            /// </summary>
            public float Max { get; set; }
            public double Min { get; set; }
            public int VisibilityIdx { get; set; }
            public int HelpIdx { get; set; }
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

        /** Defines IO categories. */
        public enum IOCategory { NotSpecified, AI, AO, DI, DO }

        /// <summary>
        /// Every field is an int. Optional links that are absent in the JSON come out as 0, which
        /// cannot be told apart from a real index 0.
        /// </summary>
        public class VirtualIO
        {
            public int Idx { get; set; }
            /// <summary>
            /// The int property has the same name as the enum, so inside this class the simple name
            /// IOCategory means the property and the enum must be written as CdfModels.IOCategory.
            /// Casting to the enum gives NotSpecified for 0 through DO for 4, and C# does not check
            /// the range, so 7 becomes an undefined enum value.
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
        /// Each VarIdx field is a plain int, so a missing key reads as 0, the same as an explicit
        /// index 0.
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
        /// Fields match VirtualIO except that Idx is renamed Index and ParamIdx is renamed
        /// ParamIndex, so JSON written for VirtualIO leaves those two at 0 when read into this
        /// class.
        /// </summary>
        public class TblVirtualIO
        {
            public int Index { get; set; }
            public int IOCategory { get; set; }
            public int FunctionID { get; set; }
            /// <summary>
            /// A key named ParamIdx does not match this property, because Newtonsoft matches names
            /// ignoring case but not spelling.
            /// </summary>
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
        /// Property names and types match IOConfig one for one, so the same JSON can be read into
        /// either class.
        /// </summary>
        public class TblIOConfig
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

    }   
}
