/*
 * Prepares the static memory layout tables, then runs a set of memory dumps while the configured
 * currency is briefly switched to the one whose Value is exactly 1.0. Execute calls
 * ConfigureOffsets first, so the tables the dumps rely on are set before MemoryScanner runs. It
 * then remembers AppPaths.Settings.Currency, swaps in the base currency, runs the four dump calls
 * and puts the remembered currency back. ConfigureOffsets writes shared static state, including
 * ExtraOffsets.defaultScanMode, which StadiumMemoryAccessor reads on every call.
 */
using System;
using System.Collections.Generic;
using FMRTE_Core.Managers;
using ZalsaTia.Settings;

internal sealed class CurrencySetup : PlayerGeneratorBase
{
    private static Predicate<Currency> baseCurrencyMatch;
    public CurrencySetup()
    {
        // Starts with an empty attribute name list.
        base.SetAttributeNames(new List<string>());
    }
    internal override void Execute()
    {
        this.ConfigureOffsets();
        // Saved before the swap so it can be restored after the dumps.
        Currency currency = AppPaths.Settings.Currency;
        Config settings = AppPaths.Settings;
        List<Currency> currencies = AppPaths.Settings.Currencies;
        // The predicate delegate is built once and cached in a static field, so later calls reuse
        // it.
        if (CurrencySetup.baseCurrencyMatch == null)
        {
            CurrencySetup.baseCurrencyMatch = new Predicate<Currency>(CurrencySetup.IsBaseCurrency);
        }
        // List.Find returns null when no currency has Value 1.0, so the dumps can then run with a
        // null currency setting.
        settings.Currency = currencies.Find(CurrencySetup.baseCurrencyMatch);
        MemoryScanner scanner = new MemoryScanner();
        // The dumps take the generation count and last-updated value from the base class.
        scanner.DumpDateMatches(this.GetGenerationCount(), this.GetLastUpdated(), 76);
        scanner.DumpRetireRecords(4257, new DateTime(2011, 1, 31), new DateTime(2012, 8, 1));
        scanner.DumpTransfers(12011996, 23111043, 10000000);
        scanner.DumpTransferDates(12011996, new DateTime(2013, 1, 1));
        // Restores the currency that was configured before Execute ran.
        AppPaths.Settings.Currency = currency;
    }

    private void ConfigureOffsets()
    {
        // Sets the two base addresses and marks three layout indexes as -1 before the table
        // loaders run.
        StandingOffsets.BaseAddressA = 31851812;
        StandingOffsets.BaseAddressB = 42523764;
        MemoryLayout.Index03 = -1;
        MemoryLayout.Index01 = -1;
        MemoryLayout.Index02 = -1;
        ScanModeSettings.SetLegacyMode();
        LayoutSizes.ApplyAlternateSizes();
        MemoryOffsets.Initialize();
        FieldOffsets2.InitOffsets();
        GeneratorDefaults.ResetDefaults();
        Limits.RaiseSecondLimit();
        SlotIndexTable.InitializeSlots();
        CodeTable.ApplyCodeBytes();
        OffsetTable3.LoadSlotValues();
        AddressOffsets.ApplyAlternateOffsets();
        ByteOffsetTable.SetVariantOffsetsB();
        MemoryLayout.UseLayoutV2();
        CodeTables.LoadAlternateCodes();
        TimingConstants.SetAlternateSlots();
        ShortcutOffsets.ApplyOffsets();
        OffsetDefaults.LoadDefaults();
        ViewOffsets.ApplyAlternateOffsets();
        StandingOffsets.LoadLayoutOne();
        FieldOffsets.SetAlternateOffsets();
        OffsetTable4.ApplyAlternateLayout();
        LayoutOffsets.ApplyLayoutVariantOne();
        MemoryOffsets2.LoadOffsetsV4();
        TimingOffsets.ApplyAlternateTiming();
        OffsetTable2.ApplyOffsetsSetA();
        VersionOffsets.ApplyOffsetsV3();
        OffsetTable.ApplyAlternateLayout();
        InjurySetup.LoadLayoutFour();
        ExtraOffsets.ApplyExtraOffsets();
        OverrideOffsets.ApplyOverrideOffsets();
        ShortOffsetTable.ApplyLegacyOffsets();
        ScreenLayout.ApplyCompactLayout();
        // These six scan mode assignments come after all the loader calls, so Mode1 is what stays
        // in effect for each of these fields, whatever the loaders set; StadiumMemoryAccessor then
        // takes its Mode1 branch.
        OffsetTable4.PrimaryRecordKind = ScanMode3.Mode1;
        OffsetTable4.SecondaryRecordKind = ScanMode3.Mode1;
        OffsetTable2.PrimaryVersion = ScanMode3.Mode1;
        ExtraOffsets.defaultScanMode = ScanMode3.Mode1;
        MemoryOffsets2.CurrentEdition = ScanMode3.Mode1;
        StandingOffsets.platformFlag = ScanMode3.Mode1;
    }

    private static bool IsBaseCurrency(Currency a)
    {
        // Exact floating-point equality: a rate stored as 0.9999999 does not count as the base
        // currency.
        return a.Value == 1.0;
    }

}
