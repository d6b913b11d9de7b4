using IKVM.Attributes;
using java.io;

namespace cytanor.report.parser;

/// <summary>
///   <para>
///   Фильтр файлов и папок пакета Open Document Format - ODF. Посокольку это просто сжатые файлы,
///   то нужно лишь отобрать требующиеся компоненты из распакованного архива.</para>
/// </summary>
[SourceFile("SourceFile")]
public partial interface IOpenDocumentFilters {
    /// <summary>
    /// One shared, stateless filter instance serves every caller.
    /// </summary>
    public static readonly FileFilter PackageFilter = new OpenDocumentFileFilter();

    /// <summary>
    /// Mirrors the interface field so the same static filter is reachable from the .NET side.
    /// </summary>
    [HideFromJava]
    public static class __Fields {
        public static readonly FileFilter PackageFilter
            = IOpenDocumentFilters.PackageFilter;
    }
}
