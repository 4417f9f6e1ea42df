using AutoMapper;

namespace Galbenia.AutoMappers
{
    /// <summary>
    /// Base of the profiles that LoadAssemblyAutoMapper finds in loaded assemblies named TelriDor.Web.*;
    /// each needs a public parameterless constructor.
    /// </summary>
    public abstract class AutoProfile : Profile
    {
    }
}
