// Stand-in for the ABP package Volo.Abp.VirtualFileSystem, which NuGet here does not serve.
// Written from this project's callers; embedded files are read through
// Microsoft.Extensions.FileProviders.Embedded.
using System.Collections.Generic;
using Microsoft.Extensions.FileProviders;

namespace Volo.Abp.VirtualFileSystem
{
    /// <summary>
    /// 虚拟文件系统配置
    /// </summary>
    public class AbpVirtualFileSystemOptions
    {
        /// <summary>
        /// 文件集
        /// </summary>
        public VirtualFileSetList FileSets { get; } = new VirtualFileSetList();
    }

    /// <summary>
    /// 文件集列表
    /// </summary>
    public class VirtualFileSetList : List<IFileProvider>
    {
        /// <summary>
        /// 加入T所在程序集的嵌入文件（需生成嵌入文件清单）
        /// </summary>
        public void AddEmbedded<T>()
        {
            Add(new ManifestEmbeddedFileProvider(typeof(T).Assembly));
        }
    }
}
