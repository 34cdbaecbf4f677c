/*
 * Resolves the folders and values the app needs at run time: the user's Documents and Desktop, an
 * update folder under Documents, a galmeTo folder under ApplicationData, the main bundle's
 * resource path and the executing assembly's version. Most lookups catch any exception and return
 * an empty string, so callers must check for "" rather than catch. The two Ensure methods create
 * the ApplicationData folder on demand and report a failure in a message box.
 */
using System;
using System.IO;
using System.Reflection;
using ZalsaTia.Settings;
using MonoMac.Foundation;
using FMRTE_MacOS;

internal sealed class AppPaths
{
    #region " Variáveis Globais "
    /// <summary>
    /// Shared by every user of AppPaths and created once, when the class is first used.
    /// </summary>
    public static Config Settings = new Config();
    private static string cache = string.Empty;
    #endregion

    #region Retorna o path do diretorio "Meus Documentos"
    internal static string GetDocumentsFolder()
    {
        try
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
    #endregion

    #region Retorna o path do diretorio "tempUpdate"
    /// <summary>
    /// Returns Documents/galmeTo/tempUpdate. The folder is not created here and may not exist yet.
    /// </summary>
    internal static string GetConfigFilePath()
    {
        try
        {
            // If GetDocumentsFolder fails and returns "", Path.Combine skips the empty part and
            // this yields the relative path "galmeTo/tempUpdate".
            return Path.Combine(GetDocumentsFolder(), "galmeTo", "tempUpdate");
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
    #endregion

    #region Retorna o path do diretório "Área de Trabalho"
    internal static string GetDesktopFolder()
    {
        try
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
    #endregion

    #region Retorna o path do diretório do galmeTo em "ApplicationData"
    /// <summary>
    /// Returns ApplicationData/galmeTo and creates it if it is missing. On failure it shows a
    /// message box and returns an empty string.
    /// </summary>
    internal static string EnsureAppSupportFolder()
    {
        try
        {
            string diretorioDados = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "galmeTo");
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(diretorioDados))
            {
                Directory.CreateDirectory(diretorioDados);
            }
            return diretorioDados;
        }
        catch (Exception ex)
        {
            // The error is shown to the user here, so the caller only sees the empty string.
            MessageBox.Show("O diretório de configurações do galmeTo não está acessível.\nErro: " +  ex.Message);
            return string.Empty;
        }
    }
    #endregion

    #region Retorna o caminho do diretório de configurações do galmeTo
    /// <summary>
    /// Recupera o caminho do diretório do galmeTo armazenado em "Dados de aplicativo"
    /// </summary>
    internal static string EnsureCacheFolder()
    {
        try
        {
            // Builds the same folder as EnsureAppSupportFolder, so both methods return the same
            // path and either one creates it.
            string diretorioDados = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "galmeTo");
             if (!Directory.Exists(diretorioDados))
            {
                Directory.CreateDirectory(diretorioDados);
            }
            return diretorioDados;
        }
        catch (Exception ex)
        {
            MessageBox.Show("O diretório de configurações do galmeTo não está acessível.\nErro: " + ex.Message);
            return string.Empty;
        }
    }
    #endregion

    #region Recupera o path do diretório principal do galmeTo.app
    internal static string GetResourcePath()
    {
        // Path of the Resources folder inside the running app bundle; unlike the other lookups, an
        // exception here is not caught.
        return NSBundle.MainBundle.ResourcePath;
    }
    #endregion

    #region Retorna a Versão atual do assemblie
    internal static string GetAppVersion()
    {
        // Version of the assembly running this code, as a dotted string of its parts.
        return Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }
    #endregion
}
