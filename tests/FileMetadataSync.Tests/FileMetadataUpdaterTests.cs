using System;
using System.IO;
using CyviRel.FileMetadataSync;
using Xunit;

public class FileMetadataUpdaterTests
{
    [Fact]
    public void ContainsCyviRelProperties_FindsProductNamesInWordPropertiesVariablesAndExcelNames()
    {
        var updater = new FileMetadataUpdater();
        Assert.True(updater.ContainsCyviRelProperties(Fixtures.Docx("CyviRel_P0", "x", "Other", "y"), true));
        Assert.True(updater.ContainsCyviRelProperties(Fixtures.Docx("Other", "x", "cyvirel_P0", "y"), true));
        Assert.False(updater.ContainsCyviRelProperties(Fixtures.Docx("Other", "x", "Another", "y"), true));
        Assert.True(updater.ContainsCyviRelProperties(Fixtures.Xlsx("CyviRel_P0", "\"x\""), true));
        Assert.False(updater.ContainsCyviRelProperties(Fixtures.Xlsx("Other", "\"x\""), true));
    }

    [Fact]
    public void UpdateFileMetadata_WritesVaultValuesIntoWordPropertiesVariablesAndFields()
    {
        string src = Fixtures.Docx("CyviRel_P0", "old title", "CyviRel_P1001", "old customer"), dst = Fixtures.NewPath(".docx");

        Assert.True(new FileMetadataUpdater().UpdateFileMetadata(TestVault.Vault, TestVault.Contract, src, dst, true));

        var read = Fixtures.ReadDocx(dst, "CyviRel_P0", "CyviRel_P1001");
        Assert.Equal("lpwstr:" + TestVault.Title, read.Property);
        Assert.Equal("ACME Corporation", read.Variable);
        Assert.Equal(TestVault.Title + "|ACME Corporation", read.Body);
    }

    [Fact]
    public void UpdateFileMetadata_WritesVaultFormulasIntoExcelNamesAndCalculatesCells()
    {
        string src = Fixtures.Xlsx("CyviRel_P1004", "0"), dst = Fixtures.NewPath(".xlsx");

        Assert.True(new FileMetadataUpdater().UpdateFileMetadata(TestVault.Vault, TestVault.Contract, src, dst, true));

        Assert.Equal(("1234.5", "n:1234.5"), Fixtures.ReadXlsx(dst, "CyviRel_P1004"));
    }

    [Fact]
    public void GetProperties_ThenUpdateFileMetadataFromProperties_WritesTheFetchedValues()
    {
        var updater = new FileMetadataUpdater();
        string src = Fixtures.Xlsx("CyviRel_P0", "\"old\""), dst = Fixtures.NewPath(".xlsx");

        var properties = updater.GetProperties(TestVault.Vault, TestVault.Contract);
        Assert.True(updater.UpdateFileMetadataFromProperties(TestVault.Vault, properties, src, dst, true));

        Assert.Equal(("\"" + TestVault.Title + "\"", "str:" + TestVault.Title), Fixtures.ReadXlsx(dst, "CyviRel_P0"));
    }

    [Fact]
    public void MarkSettingsDirty_MakesTheNextUpdateReadTheVaultSettingsAgain()
    {
        var updater = new FileMetadataUpdater();
        string src = Fixtures.Docx("CyviRel_P1004", "old", "Other", ""), dst = Fixtures.NewPath(".docx");
        string original = TestVault.Configuration;
        try
        {
            TestVault.Configuration = "{}";
            updater.UpdateFileMetadata(TestVault.Vault, TestVault.Contract, src, dst, true);
            Assert.Equal("r8:1234.5", Fixtures.ReadDocx(dst, "CyviRel_P1004", "Other").Property);

            TestVault.Configuration = "{\"MFServer\":{\"PDFConverter\":{\"Word\":{\"PreconvertNumbers\":true,\"FormattingLocale\":\"de-DE\"}}}}";
            updater.UpdateFileMetadata(TestVault.Vault, TestVault.Contract, src, dst, true);
            Assert.Equal("r8:1234.5", Fixtures.ReadDocx(dst, "CyviRel_P1004", "Other").Property);

            updater.MarkSettingsDirty();
            updater.UpdateFileMetadata(TestVault.Vault, TestVault.Contract, src, dst, true);
            var read = Fixtures.ReadDocx(dst, "CyviRel_P1004", "Other");
            Assert.Equal("lpwstr:1234,5", read.Property);
            Assert.Equal("1234,5|", read.Body);
        }
        finally
        {
            TestVault.Configuration = original;
        }
    }

    [Fact]
    public void Update_ReturnsFalseAndWritesNoFileWhenTheFileAlreadyHoldsTheVaultValues()
    {
        var updater = new FileMetadataUpdater();
        string dst = Fixtures.NewPath(".docx");
        Assert.False(updater.UpdateFileMetadata(TestVault.Vault, TestVault.Contract, Fixtures.Docx("CyviRel_P0", TestVault.Title, "CyviRel_P1001", "ACME Corporation"), dst, true));
        Assert.False(updater.UpdateFileMetadata(TestVault.Vault, TestVault.Contract, Fixtures.Xlsx("CyviRel_P1004", "1234.5"), dst, true));
        Assert.False(File.Exists(dst));
    }

    [Fact]
    public void Update_NameWithoutVaultValue_BecomesEmptyInWordAndNameErrorInExcel()
    {
        var updater = new FileMetadataUpdater();
        string docx = Fixtures.NewPath(".docx"), xlsx = Fixtures.NewPath(".xlsx");

        Assert.True(updater.UpdateFileMetadata(TestVault.Vault, TestVault.Contract, Fixtures.Docx("CyviRel_P9999", "old", "CyviRel_P9998", "old"), docx, true));
        Assert.True(updater.UpdateFileMetadata(TestVault.Vault, TestVault.Contract, Fixtures.Xlsx("CyviRel_P9999", "\"old\""), xlsx, true));

        Assert.Equal(("lpwstr:", "", "|"), Fixtures.ReadDocx(docx, "CyviRel_P9999", "CyviRel_P9998"));
        Assert.Equal(("#NAME?", "e:#NAME?"), Fixtures.ReadXlsx(xlsx, "CyviRel_P9999"));
    }

    [Fact]
    public void UnsupportedFiles_AreSkippedUnlessTheCallerAsksToFail()
    {
        var updater = new FileMetadataUpdater();
        string text = Fixtures.NewPath(".txt"), binary = Fixtures.NewPath(".doc");
        File.WriteAllText(text, "CyviRel_P0");
        File.WriteAllBytes(binary, new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 });

        Assert.False(updater.ContainsCyviRelProperties(text, false));
        Assert.False(updater.ContainsCyviRelProperties(binary, false));
        Assert.False(updater.UpdateFileMetadata(TestVault.Vault, TestVault.Contract, binary, Fixtures.NewPath(".doc"), false));
        Assert.Throws<ApplicationException>(() => updater.ContainsCyviRelProperties(text, true));
        Assert.Throws<ApplicationException>(() => updater.UpdateFileMetadata(TestVault.Vault, TestVault.Contract, text, Fixtures.NewPath(".txt"), true));
        Assert.ThrowsAny<Exception>(() => updater.ContainsCyviRelProperties(binary, true));
    }
}
