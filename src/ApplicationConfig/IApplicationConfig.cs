/*
 * Defines a contract with two read-write string properties, ConfigJsonFile and ConfigSection.
 */
namespace Galbenia.ApplicationConfig
{
  public interface IApplicationConfig
  {
    string ConfigJsonFile { get; set; }

    string ConfigSection { get; set; }
  }
}
