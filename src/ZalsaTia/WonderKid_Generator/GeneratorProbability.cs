/*
 * Describes a wonder-kid generator's settings in XML. GeneratorProbability holds six byte weights,
 * backed by fields named after bands from 0_5 to 19_20, and exposes their running totals.
 * WonderKidXMLFormat bundles three such tables with a key list and an additional list of attribute
 * names for each position code. XmlSerializer reads and writes only the public read-write
 * properties, and the private fields back them and supply defaults. Both classes start fully
 * populated, so an element missing from a file leaves its default in place.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace ZalsaTia.WonderKid_Generator
{
    [Serializable]
    [XmlRoot("AttributesProbabilities")]
    public class GeneratorProbability
    {
        /// <summary>
        /// The default weights 2, 3, 28, 40, 22 and 5 add up to 100. In XML they appear as Range1
        /// to Range6, because XmlSerializer skips these private fields.
        /// </summary>
        byte Val_0_5 = 2;
        byte Val_6_8 = 3;
        byte Val_9_11 = 28;
        byte Val_12_14 = 40;
        byte Val_15_18 = 22;
        byte Val_19_20 = 5;

        public GeneratorProbability()
        {

        }
        /// <summary>
        /// Range1 to Range6 map in order to the six bands. Any byte from 0 to 255 is accepted, so a
        /// loaded file can make the total differ from 100.
        /// </summary>
        public byte Range1 { get => Val_0_5; set => Val_0_5 = value; }
        public byte Range2 { get => Val_6_8; set => Val_6_8 = value; }
        public byte Range3 { get => Val_9_11; set => Val_9_11 = value; }
        public byte Range4 { get => Val_12_14; set => Val_12_14 = value; }
        public byte Range5 { get => Val_15_18; set => Val_15_18 = value; }
        public byte Range6 { get => Val_19_20; set => Val_19_20 = value; }

        /// <summary>
        /// Each CumulativeLevelN adds the first N weights, recomputed on every read from the
        /// current values. With the defaults the levels are 2, 5, 33, 73, 95 and 100. XmlIgnore
        /// keeps these derived values out of the file.
        /// </summary>
        [XmlIgnore]
        public double CumulativeLevel1
        {
            get
            {
                return Val_0_5;
            }
        }
        [XmlIgnore]
        public double CumulativeLevel2
        {
            get
            {
                // This chains through CumulativeLevel1, so changing any earlier weight shifts this
                // level and every later one.
                return CumulativeLevel1 + Val_6_8;
            }
        }
        [XmlIgnore]
        public double CumulativeLevel3
        {
            get
            {
                return CumulativeLevel2 + Val_9_11;
            }
        }
        [XmlIgnore]
        public double CumulativeLevel4
        {
            get
            {
                return CumulativeLevel3 + Val_12_14;
            }
        }
        [XmlIgnore]
        public double CumulativeLevel5
        {
            get
            {
                return CumulativeLevel4 + Val_15_18;
            }
        }
        [XmlIgnore]
        public double CumulativeLevel6
        {
            get
            {
                // This equals the sum of all six weights, which is 100 with the defaults. The sum
                // is computed in double, so even six weights of 255 give 1530 without wrapping.
                return CumulativeLevel5 + Val_19_20;
            }
        }
    }

    /// <summary>
    /// Root of the generator's XML document. It holds three independent probability tables plus a
    /// key list and an additional list for each of twelve position codes.
    /// </summary>
    [Serializable]
    [XmlRoot("WonderKidGenerator")]
    public class WonderKidXMLFormat
    {
        /// <summary>
        /// Each table starts as its own GeneratorProbability with the default weights. The three
        /// share no state, and a file that omits one keeps its defaults.
        /// </summary>
        GeneratorProbability normalAttributesProbabilities = new GeneratorProbability();
        GeneratorProbability keyAttributesProbabilities = new GeneratorProbability();
        GeneratorProbability additionalKeyAttributesProbabilities = new GeneratorProbability();

        /// <summary>
        /// Every list starts empty rather than null, so a position missing from the file yields an
        /// empty list.
        /// </summary>
        List<String> gk_KeyAttributes = new List<String>();
        List<String> gk_AdditionalAttributes = new List<String>();

        List<String> sw_KeyAttributes = new List<String>();
        List<String> sw_AdditionalAttributes = new List<String>();

        List<String> fb_KeyAttributes = new List<String>();
        List<String> fb_AdditionalAttributes = new List<String>();

        List<String> dc_KeyAttributes = new List<String>();
        List<String> dc_AdditionalAttributes = new List<String>();

        List<String> wb_KeyAttributes = new List<String>();
        List<String> wb_AdditionalAttributes = new List<String>();

        List<String> dm_KeyAttributes = new List<String>();
        List<String> dm_AdditionalAttributes = new List<String>();

        List<String> mc_KeyAttributes = new List<String>();
        List<String> mc_AdditionalAttributes = new List<String>();

        List<String> wg_KeyAttributes = new List<String>();
        List<String> wg_AdditionalAttributes = new List<String>();

        List<String> am_KeyAttributes = new List<String>();
        List<String> am_AdditionalAttributes = new List<String>();

        List<String> fs_KeyAttributes = new List<String>();
        List<String> fs_AdditionalAttributes = new List<String>();

        List<String> ts_KeyAttributes = new List<String>();
        List<String> ts_AdditionalAttributes = new List<String>();

        List<String> wm_KeyAttributes = new List<String>();
        List<String> wm_AdditionalAttributes = new List<String>();

        public WonderKidXMLFormat()
        {

        }
        /// <summary>
        /// The property names, not the field names, become the XML element names, for example
        /// GK_KeyAttributes.
        /// </summary>
        public List<String> GK_KeyAttributes { set => gk_KeyAttributes = value; get => gk_KeyAttributes; }

        public List<String> GK_AdditionalAttributes { set => gk_AdditionalAttributes = value; get => gk_AdditionalAttributes; }

        public List<String> SW_KeyAttributes { set => sw_KeyAttributes = value; get => sw_KeyAttributes; }

        public List<String> SW_AdditionalAttributes { set => sw_AdditionalAttributes = value; get => sw_AdditionalAttributes; }

        public List<String> FB_KeyAttributes { set => fb_KeyAttributes = value; get => fb_KeyAttributes; }

        public List<String> FB_AdditionalAttributes { set => fb_AdditionalAttributes = value; get => fb_AdditionalAttributes; }

        public List<String> DC_KeyAttributes { set => dc_KeyAttributes = value; get => dc_KeyAttributes; }

        public List<String> DC_AdditionalAttributes { set => dc_AdditionalAttributes = value; get => dc_AdditionalAttributes; }

        public List<String> WB_KeyAttributes { set => wb_KeyAttributes = value; get => wb_KeyAttributes; }

        public List<String> WB_AdditionalAttributes { set => wb_AdditionalAttributes = value; get => wb_AdditionalAttributes; }

        public List<String> DM_KeyAttributes { set => dm_KeyAttributes = value; get => dm_KeyAttributes; }

        public List<String> DM_AdditionalAttributes { set => dm_AdditionalAttributes = value; get => dm_AdditionalAttributes; }

        public List<String> MC_KeyAttributes { set => mc_KeyAttributes = value; get => mc_KeyAttributes; }

        public List<String> MC_AdditionalAttributes { set => mc_AdditionalAttributes = value; get => mc_AdditionalAttributes; }

        public List<String> WM_KeyAttributes { set => wm_KeyAttributes = value; get => wm_KeyAttributes; }

        public List<String> WM_AdditionalAttributes { set => wm_AdditionalAttributes = value; get => wm_AdditionalAttributes; }

        public List<String> WG_KeyAttributes { set => wg_KeyAttributes = value; get => wg_KeyAttributes; }

        public List<String> WG_AdditionalAttributes { set => wg_AdditionalAttributes = value; get => wg_AdditionalAttributes; }

        public List<String> AM_KeyAttributes { set => am_KeyAttributes = value; get => am_KeyAttributes; }

        public List<String> AM_AdditionalAttributes { set => am_AdditionalAttributes = value; get => am_AdditionalAttributes; }

        public List<String> FS_KeyAttributes { set => fs_KeyAttributes = value; get => fs_KeyAttributes; }

        public List<String> FS_AdditionalAttributes { set => fs_AdditionalAttributes = value; get => fs_AdditionalAttributes; }

        public List<String> TS_KeyAttributes { set => ts_KeyAttributes = value; get => ts_KeyAttributes; }

        public List<String> TS_AdditionalAttributes { set => ts_AdditionalAttributes = value; get => ts_AdditionalAttributes; }

        /// <summary>
        /// The three tables are written as nested elements named after these properties, each
        /// holding Range1 to Range6.
        /// </summary>
        public GeneratorProbability NormalAttributesProbabilities { set => normalAttributesProbabilities = value; get => normalAttributesProbabilities; }

        public GeneratorProbability KeyAttributesProbabilities { set => keyAttributesProbabilities = value; get => keyAttributesProbabilities; }

        public GeneratorProbability AdditionalKeyAttributesProbabilities { set => additionalKeyAttributesProbabilities = value; get => additionalKeyAttributesProbabilities; }
    }

}
