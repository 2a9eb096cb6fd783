/*
 * Resolves a File entity from its Guid id, given either as a JSON token or as a string, by loading
 * it through IFileRepository. The object-returning overloads forward to the typed ones for callers
 * that use the non-generic interface.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.Files;
using Tallarel.nVision.Web.RestApi.Serialization.ToEntityConverters;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.RestApi.Serialization.ToEntityConverters
{
    public class FileFromPrimitiveConverter :
        AFromPrimitiveConverter<Guid>,
        IEntityFromPrimitiveConverter<File>
    {
        private readonly IFileRepository _fileRepository;

        public FileFromPrimitiveConverter(IFileRepository fileRepository)
        {
            _fileRepository = fileRepository;
        }

        public File Convert(JsonReader reader, JsonSerializer serializer)
        {
            // ReadPrimitive, inherited from AFromPrimitiveConverter<Guid>, reads the Guid from the
            // current token before the lookup.
            Guid value = ReadPrimitive(reader, serializer);
            return _fileRepository.Get(value);
        }

        public File Convert(string input)
        {
            // Guid.Parse throws FormatException for text that is not a Guid.
            var guid = Guid.Parse(input);
            return _fileRepository.Get(guid);
        }

        public object ConvertToObject(JsonReader reader, JsonSerializer serializer)
        {
            return Convert(reader, serializer);
        }

        public object ConvertToObject(string input)
        {
            return Convert(input);
        }
    }
}
