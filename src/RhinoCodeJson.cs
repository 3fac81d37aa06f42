using Rhino.Runtime.Code.Diagnostics;

using System.Text.Json;
using System.Text.Json.Serialization;

namespace Rhino.Runtime.Code.Serialization.Json
{
    /// <summary>
    /// The Rhino Code Json Helper. Provides a set of methods for serializing and deserializing Rhino Code objects to and from JSON format.
    /// </summary>
    /// <remarks>
    /// Use this class to convert Rhino Code objects to JSON strings using <see cref="RhinoCodeJson.Serialize" /> and
    /// <see cref="RhinoCodeJson.Serialize{T}(T, CodeTemplateOptions, JsonSerializerOptions)" />,
    /// or to deserialize JSON strings back into Rhino Code objects using <see cref="RhinoCodeJson.Deserialize" />.
    /// </remarks>
    /// <remarks>
    /// The Rhino Code Json Helper uses two default sets of serializer options:
    /// <see cref="RhinoCodeJson.DefaultJsonSerializerOptions" /> and <see cref="RhinoCodeJson.DefaultCodeConversionOptions" />.
    /// You can also provide your own serializer options when calling these methods if you need custom serialization behavior.
    /// </remarks>
    public static class RhinoCodeJson
    {
        /// <summary>
        /// Gets the default JSON serialization options for Rhino Code.
        /// </summary>
        /// <value>
        /// The JSON serializer options applied by default when serializing Rhino Code objects.
        /// </value>
        public static JsonSerializerOptions DefaultJsonSerializerOptions { get; } = new JsonSerializerOptions
        {
            Converters =
            {
                new LanguageConverter(),
                new EditorOptionsConverter(),
                new EditorThemeConverter(),
                new EditorFontConverter(),
                new EditorDiagnoseOptionsConverter(),
                new EditorFormatOptionsConverter(),
                new DiagnosticConverter(),
                new DiagnosticSeverityConverter(),
                new DiagnosticTargetConverter(),
                new DiagnosticLocationConverter()
            },
            WriteIndented = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };

        /// <summary>
        /// Gets the default code conversion options used when serializing Rhino Code objects.
        /// </summary>
        /// <value>
        /// The <see cref="CodeTemplateOptions" /> instance that specifies which code parts to include
        /// during serialization. By default, all code parts are included.
        /// </value>
        public static CodeTemplateOptions DefaultCodeConversionOptions { get; } = new CodeTemplateOptions
        {
            IncludeTitle = true,
            IncludeStage = true,
            IncludeStorage = true,
            IncludeEnviron = true
        };

        /// <summary>
        /// Builds a new <see cref="JsonSerializerOptions" /> instance by combining the provided options with
        /// <see cref="DefaultJsonSerializerOptions" /> and adding a <see cref="CodeConverterFactory" /> configured with
        /// the specified code conversion options.
        /// </summary>
        /// <param name="options">
        /// The JSON serializer options to use as a base. Custom converters from this instance are preserved,
        /// and <see cref="DefaultJsonSerializerOptions" /> converters are also added.
        /// If <see langword="null" />, only default options and the code converter factory are used.
        /// </param>
        /// <param name="codeConversionOptions">
        /// The options controlling which code parts (such as title, stage, storage, and environment) are serialized.
        /// If <see langword="null" />, <see cref="DefaultCodeConversionOptions" /> are used.
        /// </param>
        /// <returns>
        /// A <see cref="JsonSerializerOptions" /> instance configured for serializing Rhino Code objects with the specified
        /// or default code conversion behavior.
        /// </returns>
        private static JsonSerializerOptions BuildJsonSerializerOptions(JsonSerializerOptions options = null, CodeTemplateOptions codeConversionOptions = null)
        {
            JsonSerializerOptions serializerOptions;

            // A null base means the result is the default options plus the code factory and
            // nothing else.
            if (options is null)
            {
                // This copy already holds the default converters, indentation and null handling.
                // Building a fresh instance on every call keeps the shared default instance
                // mutable and free of a per-call code converter factory.
                serializerOptions = new JsonSerializerOptions(DefaultJsonSerializerOptions);
            }
            else
            {
                // Copying the caller's options leaves the passed instance untouched, so it can be
                // reused or shared even after it has been used for serialization, when
                // System.Text.Json would otherwise refuse further changes to it.
                serializerOptions = new JsonSerializerOptions(options);

                // The default converters are appended after the caller's converters.
                // System.Text.Json uses the first converter in the list that can handle a type, so
                // a caller's converter for the same type takes precedence over the default one.
                foreach (JsonConverter converter in DefaultJsonSerializerOptions.Converters)
                {
                    // Only converters are merged here. Settings such as indentation and the
                    // null-ignore condition come from the caller's instance alone, so JSON written
                    // with custom options may be unindented and may contain null properties.
                    serializerOptions.Converters.Add(converter);
                }
            }

            // A null selection falls back to the default selection, which writes the title, stage,
            // storage and environment.
            CodeTemplateOptions effectiveCodeConversionOptions = codeConversionOptions ?? DefaultCodeConversionOptions;

            // The code factory is added last, so any converter the caller or the defaults supply
            // for a code type is chosen before it. A new factory is created on each call so that
            // each serialization can carry its own part selection.
            serializerOptions.Converters.Add(new CodeConverterFactory()
            {
                Options = effectiveCodeConversionOptions
            });

            return serializerOptions;
        }

        /// <summary>
        /// Converts the specified .NET object into its JSON representation using the Rhino Code JSON serializer options.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the object to serialize. Must be compatible with the configured JSON converters (for example, any type
        /// containing Rhino Code objects).
        /// </typeparam>
        /// <param name="data">
        /// The instance of <typeparamref name="T" /> to serialize into JSON.
        /// </param>
        /// <param name="codeConversionOptions">
        /// The options controlling how Rhino Code objects are converted to JSON, including which code parts
        /// (title, stage, storage, environment) are included. If <see langword="null" />,
        /// <see cref="DefaultCodeConversionOptions" /> are used.
        /// </param>
        /// <param name="options">
        /// The JSON serializer options to use as a base. Custom converters and settings from this instance are preserved,
        /// and <see cref="DefaultJsonSerializerOptions" /> converters are also applied.
        /// If <see langword="null" />, only the default Rhino Code JSON options are used.
        /// </param>
        /// <returns>
        /// A JSON string representation of the specified <paramref name="data" />.
        /// </returns>
        /// <remarks>
        /// This method builds a <see cref="JsonSerializerOptions" /> instance by combining the provided serializer options
        /// with the default options and the Rhino Code-specific converters (including <see cref="CodeConverterFactory" />),
        /// then delegates to <see cref="System.Text.Json.JsonSerializer.Serialize{T}(T, JsonSerializerOptions)" />.
        /// </remarks>
        public static string Serialize<T>(T data, CodeTemplateOptions codeConversionOptions = null, JsonSerializerOptions options = null)
        {
            // The options are rebuilt on every call, which adds a new copy and factory each time.
            // Callers serializing in a tight loop pay this cost once per call.
            JsonSerializerOptions serializerOptions = BuildJsonSerializerOptions(options, codeConversionOptions);

            return JsonSerializer.Serialize(data, serializerOptions);
        }

        /// <summary>
        /// Deserializes the specified JSON string into an instance of the specified type using Rhino Code JSON serializer options.
        /// </summary>
        /// <typeparam name="TValue">
        /// The type of the object to deserialize. Must be compatible with the configured JSON converters (for example, any type
        /// containing Rhino Code objects).
        /// </typeparam>
        /// <param name="json">
        /// The JSON string representation of an object of type <typeparamref name="TValue" />.
        /// </param>
        /// <param name="options">
        /// The JSON serializer options to use as a base. Custom converters and settings from this instance are preserved,
        /// and <see cref="DefaultJsonSerializerOptions" /> converters are also applied.
        /// If <see langword="null" />, only the default Rhino Code JSON options are used.
        /// </param>
        /// <returns>
        /// The deserialized instance of <typeparamref name="TValue" />, or <see langword="null" /> if the JSON value is <see langword="null" />.
        /// </returns>
        /// <remarks>
        /// This method builds a <see cref="JsonSerializerOptions" /> instance by combining the provided serializer options
        /// with the default options, and then delegates to <see cref="System.Text.Json.JsonSerializer.Deserialize{TValue}(string, JsonSerializerOptions)" />.
        /// </remarks>
        public static TValue Deserialize<TValue>(string json, JsonSerializerOptions options = null)
        {
            // Deserialization passes no part selection, so the factory receives the default
            // selection that includes every part. How that selection affects reading depends on
            // the factory.
            JsonSerializerOptions serializerOptions = BuildJsonSerializerOptions(options);

            // A JSON literal null yields the default value of TValue, which is null for reference
            // types. Malformed JSON throws a JsonException from the serializer.
            return JsonSerializer.Deserialize<TValue>(json, serializerOptions);
        }

        /// <summary>
        /// Serializes the current <see cref="Code" /> instance into its JSON representation using Rhino Code JSON serializer options.
        /// </summary>
        /// <param name="code">
        /// The <see cref="Code" /> instance to serialize.
        /// </param>
        /// <param name="codeConversionOptions">
        /// The options controlling how Rhino Code objects are converted to JSON, including which code parts
        /// (title, stage, storage, environment) are included. If <see langword="null" />,
        /// <see cref="DefaultCodeConversionOptions" /> are used.
        /// </param>
        /// <param name="options">
        /// The JSON serializer options to use as a base. Custom converters and settings from this instance are preserved,
        /// and <see cref="DefaultJsonSerializerOptions" /> converters are also applied.
        /// If <see langword="null" />, only the default Rhino Code JSON options are used.
        /// </param>
        /// <returns>
        /// A JSON string representation of the current <see cref="Code" /> instance.
        /// </returns>
        /// <remarks>
        /// This method builds a <see cref="JsonSerializerOptions" /> instance by combining the provided serializer options
        /// with the default options and the Rhino Code-specific converters (including <see cref="CodeConverterFactory" />),
        /// then delegates to <see cref="System.Text.Json.JsonSerializer.Serialize{T}(T, JsonSerializerOptions)" />.
        /// </remarks>
        public static string Serialize(this Code code, CodeTemplateOptions codeConversionOptions = null, JsonSerializerOptions options = null)
        {
            // The part selection given here reaches the factory in the same way as in the generic
            // overload, with a null selection again meaning all parts are written.
            JsonSerializerOptions serializerOptions = BuildJsonSerializerOptions(options, codeConversionOptions);

            // The static type passed to the serializer is Code, so the code factory is asked about
            // Code itself, while the generic overload dispatches on T, which may be a wider type.
            return JsonSerializer.Serialize(code, serializerOptions);
        }
    }
}
