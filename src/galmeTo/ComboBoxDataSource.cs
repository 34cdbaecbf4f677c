/*
 * Feeds an NSComboBox from a list of Nation objects, answering the item count and each row's Name
 * as an NSString.
 */
using MonoMac.AppKit;
using MonoMac.Foundation;
using System.Collections.Generic;
using ZalsaTia.GameObjects;

namespace galmeTo
{
	public class ComboBoxDataSource : NSComboBoxDataSource
	{
        /// <summary>
        /// Must be assigned before the combo box queries it; while null, both callbacks throw.
        /// </summary>
        internal List<Nation> Items;
		public ComboBoxDataSource ()
		{
		}
		
		[Export("comboBox:objectValueForItemAtIndex:")]
        public override NSObject ObjectValueForItem(NSComboBox comboBox, int index)
		{
            return new NSString(Items[index].Name);
		}
		
		[Export("numberOfItemsInComboBox:")]
        public override int ItemCount(NSComboBox comboBox)
        {
            return Items.Count;
		}
        public override NSObject ValueForKey(NSString key)
        {
            return base.ValueForKey(key);
        }
	}
}
