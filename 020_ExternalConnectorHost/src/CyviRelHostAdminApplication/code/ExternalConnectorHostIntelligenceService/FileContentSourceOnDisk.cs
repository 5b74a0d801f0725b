/*
 * Exposes a file on local disk as a content source for intelligence services, caching extracted
 * text and detected language inside each instance. FileContentSourceOnDisk checks at construction
 * that the file exists, reads size and extension from the file system on each access, and opens
 * read-only streams that let other readers share the file. Text requests go through a concurrent
 * dictionary keyed by extraction options, so each distinct key gets one FileTextContentExtractor
 * that asks the host for the text once and then returns its stored string. Language detection runs
 * on default-options text the first time it is asked for and is kept under its own lock.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.IntelligenceServices;

namespace CyviRel.ExternalConnectorHost.IntelligenceServiceHosting
{
    public class FileTextContentExtractor
    {
        private object extractedTextLock = new object();
        private ContentExtractionOptions options = new ContentExtractionOptions();

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="options">Options for the extraction.</param>
        public FileTextContentExtractor(ContentExtractionOptions options)
        {
            this.options = options;
        }

        private string ExtractedText { get; set; }
        internal string GetText
        (
            IServerAccess hostAccess,
            string filePath,
            ContentExtractionOptions options
        )
        {
            // The lock makes concurrent callers on the same extractor wait for the first host call
            // instead of each extracting; once ExtractedText is set, later calls return it without
            // calling the host.
            lock (extractedTextLock)
            {
                if (ExtractedText == null)
                {
                    ExtractedText = hostAccess.IntelligenceServices.GetTextContent(filePath, options);
                }
                return ExtractedText;
            }
        }
    }

    public class FileContentSourceOnDisk : MarshalByRefObject, IFileContentSource
    {
        private string filePath;
        private LanguageDetectionResult detectedLanguageResult;
        private IServerAccess hostAccess;

        /// <summary>
        /// The extension is returned without its leading dot, e.g. "report.pdf" gives "pdf"; a file
        /// with no extension gives an empty string.
        /// </summary>
        public string Extension { get { var ext = new FileInfo(filePath).Extension; return string.IsNullOrEmpty(ext) ? "" : ext.Substring(1); } }
        private ConcurrentDictionary<ContentExtractionOptions, FileTextContentExtractor> TextContents { get; set; }

        private object languageDetectionLock = new object();
        public FileContentSourceOnDisk(IServerAccess hostAccess, string filePath)
        {
            // Existence is checked only here, so later reads can still fail if the file is removed
            // afterwards.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(filePath);
            }
            this.filePath = filePath;
            this.hostAccess = hostAccess;
            this.TextContents = new ConcurrentDictionary<ContentExtractionOptions, FileTextContentExtractor>();
        }
        public LanguageDetectionResult DetectLanguage()
        {
            ResolveLanguage();
            return this.detectedLanguageResult;
        }

        public long Size { get { return new FileInfo(filePath).Length; } }

        public Stream GetFileStream()
        {
            return new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public string GetAsText(int maxLength = int.MaxValue)
        {
            var options = new ContentExtractionOptions();
            options.MaxLength = maxLength;
            return GetAsText(options);
        }

        public string GetAsText(ContentExtractionOptions options)
        {
            // Reuse of an extractor depends on how ContentExtractionOptions compares as a
            // dictionary key; under contention GetOrAdd may run the factory more than once, but
            // only one extractor is stored.
            var item = TextContents.GetOrAdd(options, (o) => new FileTextContentExtractor(o));
            return item.GetText(hostAccess, filePath, options);
        }

        private void ResolveLanguage()
        {
            lock (this.languageDetectionLock)
            {
                if (this.detectedLanguageResult == null)
                {
                    // Detection reads its text through GetAsText() with MaxLength int.MaxValue,
                    // and the result is stored so later DetectLanguage calls skip both extraction
                    // and detection.
                    this.detectedLanguageResult = hostAccess.IntelligenceServices.DetectTextLanguage(GetAsText());
                }

            }
        }


    }
}
