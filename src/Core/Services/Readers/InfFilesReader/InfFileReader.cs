/*
 * Parses an INF file's text into a dictionary of sections, then uses it to build an InfFile, or a
 * DisplayInfFile when Class is Display. ReadSections drops comments and groups key/value entries
 * by section. The [Strings] entries become a lookup table that SplitFields uses to resolve
 * %tokens% in every field it returns. ReadHardwareIds follows [Manufacturer] to the models
 * sections and takes their hardware ids. The quote-aware helpers, IndexOutsideQuotes and Unquote,
 * are shared by comment stripping, key splitting and field splitting.
 */
using System.Text;
using System.Text.RegularExpressions;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Readers.InfFilesReader;

/// <summary>
/// Reads an INF file's [Version] section (Class, Provider, DriverVer) and the hardware ids of the
/// models its [Manufacturer] section names. %tokens% are resolved through [Strings].
/// </summary>
public class InfFileReader : IInfFileReader
{
    private const string DisplayClass = "Display";
    private const string VersionSection = "Version";
    private const string StringsSection = "Strings";
    private const string ManufacturerSection = "Manufacturer";

    /// <summary>
    /// Captures the name between two percent signs, e.g. "%Mfg%" gives "Mfg"; "%%" does not match.
    /// </summary>
    private static readonly Regex StringToken = new("%([^%]+)%", RegexOptions.Compiled);

    public IInfFile? Read(string infFilePath)
    {
        try
        {
            var sections = ReadSections(File.ReadAllLines(infFilePath));
            // Without a [Version] section there is no Class, so the file is rejected with a
            // warning.
            if (!sections.TryGetValue(VersionSection, out var versionEntries))
            {
                Logger.Warning($"\"{infFilePath}\" has no [{VersionSection}] section.");
                return null;
            }

            var strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // A Strings line without '=' is stored under an empty key, and a repeated key keeps
            // its last value. Values are unquoted here but not themselves resolved.
            foreach (var (key, value) in sections.GetValueOrDefault(StringsSection) ?? new())
            {
                strings[key ?? string.Empty] = Unquote(value);
            }

            // When a key appears more than once in [Version], the last entry wins.
            List<string>? VersionFields(string key) =>
                versionEntries.Where(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase))
                    .Select(e => SplitFields(e.Value, strings))
                    .LastOrDefault();

            var infClass = VersionFields("Class")?.FirstOrDefault();
            var provider = VersionFields("Provider")?.FirstOrDefault();
            var driverVer = VersionFields("DriverVer");
            // DriverVer is "date, version", so the version is the second field. With only a date,
            // or a version Version.TryParse rejects, it is null.
            var driverVersion = driverVer is { Count: > 1 } && Version.TryParse(driverVer[1], out var parsed) ? parsed : null;
            var hardwareIds = ReadHardwareIds(sections, strings);

            // The Class comparison ignores case, so "display" also yields a DisplayInfFile.
            return string.Equals(infClass, DisplayClass, StringComparison.OrdinalIgnoreCase)
                ? new DisplayInfFile(infFilePath, driverVersion, infClass, provider, hardwareIds)
                : new InfFile(infFilePath, driverVersion, infClass, provider, hardwareIds);
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, $"Something went wrong while reading INF file \"{infFilePath}\".");
        }

        return null;
    }

    /// <summary>
    /// The hardware id of every model line (<c>description = install-section, hardware-id[, compatible-id...]</c>)
    /// in the models sections the [Manufacturer] entries name, with their target OS decorations
    /// (<c>Models, NTamd64</c> names <c>[Models]</c> and <c>[Models.NTamd64]</c>).
    /// </summary>
    private static IReadOnlyList<string> ReadHardwareIds(
        IReadOnlyDictionary<string, List<(string? Key, string Value)>> sections, IReadOnlyDictionary<string, string> strings)
    {
        var modelSections = new List<string>();
        foreach (var (_, value) in sections.GetValueOrDefault(ManufacturerSection) ?? new())
        {
            var fields = SplitFields(value, strings);
            // SplitFields always returns at least one field, so fields[0] exists even for an empty
            // value.
            modelSections.Add(fields[0]);
            // E.g. "%Mfg% = Models, NTamd64, , NTx86" adds Models, Models.NTamd64 and
            // Models.NTx86; the empty decoration is skipped.
            modelSections.AddRange(fields.Skip(1).Where(f => f.Length > 0).Select(decoration => $"{fields[0]}.{decoration}"));
        }

        // Named sections that are not in the file add nothing. In each model line, field 1 is the
        // hardware id, and compatible ids after it are ignored. Ids are upper-cased before the
        // ordinal Distinct, so ids differing only in case collapse.
        return modelSections
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .SelectMany(name => sections.GetValueOrDefault(name) ?? new())
            .Select(model => SplitFields(model.Value, strings))
            .Where(fields => fields.Count > 1 && fields[1].Length > 0)
            .Select(fields => fields[1].ToUpperInvariant())
            .Distinct()
            .ToList();
    }

    /// <summary>
    /// Entries by section name (case-insensitive); a line without '=' has a null key. Comments
    /// and blank lines are dropped; a section written twice is merged.
    /// </summary>
    private static Dictionary<string, List<(string? Key, string Value)>> ReadSections(IEnumerable<string> lines)
    {
        var sections = new Dictionary<string, List<(string? Key, string Value)>>(StringComparer.OrdinalIgnoreCase);
        List<(string? Key, string Value)>? current = null;

        // Comments are stripped before trimming, so a line holding only a comment becomes empty
        // and is skipped.
        foreach (var line in lines.Select(l => StripComment(l).Trim()).Where(l => l.Length > 0))
        {
            // "[]" also counts as a header and names a section with an empty name.
            if (line.StartsWith('[') && line.IndexOf(']') > 0)
            {
                var name = line[1..line.IndexOf(']')].Trim();
                // A section header seen again reuses the existing list, so its entries are
                // appended.
                if (!sections.TryGetValue(name, out current))
                {
                    current = new List<(string? Key, string Value)>();
                    sections[name] = current;
                }

                continue;
            }

            var equals = IndexOutsideQuotes(line, '=');
            // Lines before the first section header are dropped because current is still null.
            current?.Add(equals < 0
                ? (null, line)
                : (Unquote(line[..equals].Trim()), line[(equals + 1)..].Trim()));
        }

        return sections;
    }

    /// <summary>
    /// Splits a value at the commas outside quotes; each field is trimmed, unquoted and has its
    /// %tokens% resolved.
    /// </summary>
    private static List<string> SplitFields(string value, IReadOnlyDictionary<string, string> strings)
    {
        var fields = new List<string>();
        var rest = value;
        int comma;
        // Commas inside quotes are kept; `"a,b", c` gives the fields "a,b" and "c".
        while ((comma = IndexOutsideQuotes(rest, ',')) >= 0)
        {
            fields.Add(rest[..comma]);
            rest = rest[(comma + 1)..];
        }

        fields.Add(rest);
        // Trimming comes before unquoting, so quoted spaces survive. Resolving comes after, so a
        // resolved value that contains commas is not split again.
        return fields.Select(f => Resolve(Unquote(f.Trim()), strings)).ToList();
    }

    /// <summary>
    /// Unknown tokens are left as written, e.g. "%Missing%" stays "%Missing%".
    /// </summary>
    private static string Resolve(string value, IReadOnlyDictionary<string, string> strings) =>
        StringToken.Replace(value, m => strings.TryGetValue(m.Groups[1].Value, out var resolved) ? resolved : m.Value);

    private static string StripComment(string line)
    {
        // A semicolon inside quotes is part of the text, not a comment start.
        var semicolon = IndexOutsideQuotes(line, ';');
        return semicolon < 0 ? line : line[..semicolon];
    }

    private static int IndexOutsideQuotes(string text, char character)
    {
        var inQuotes = false;
        for (var i = 0; i < text.Length; i++)
        {
            // Every quote toggles the state, so a doubled quote toggles twice and leaves it
            // unchanged.
            if (text[i] == '"')
            {
                inQuotes = !inQuotes;
            }
            else if (text[i] == character && !inQuotes)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Removes the quotes of a quoted text; a doubled quote inside stands for one quote.
    /// </summary>
    private static string Unquote(string text)
    {
        // Text without quotes is returned as is, without building a new string.
        if (!text.Contains('"'))
        {
            return text;
        }

        var result = new StringBuilder();
        var inQuotes = false;
        for (var i = 0; i < text.Length; i++)
        {
            if (text[i] != '"')
            {
                result.Append(text[i]);
            }
            else if (inQuotes && i + 1 < text.Length && text[i + 1] == '"')
            {
                result.Append('"');
                i++;
            }
            else
            {
                inQuotes = !inQuotes;
            }
        }

        return result.ToString();
    }
}
