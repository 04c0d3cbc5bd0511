/*
 * Roles a principal can hold, with the fixed numeric values 0 and 1.
 */
namespace ECommunicationServer.Auth
{
  public enum Role
  {
    User = 0,
    Administrator = 1,
  }
}
