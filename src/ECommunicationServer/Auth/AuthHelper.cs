using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;


namespace ECommunicationServer.Auth
{
  /// <summary>
  /// Pomocná třída pro práci s tokenem na straně přihlášených uživatelů. 
  /// </summary>
  internal static class AuthHelper
  {
    /// <summary>
    /// Autorizuje uživatele <b>gwUser</b> do role <i>User</i> nebo <i>Administrator</i>. 
    /// </summary>
    /// <param name="gwUser">Uživatel přihlášený na straně brány.</param>
    /// <param name="allowedUsers">
    /// Seznam uživatelů oddělených čárkou, kteří mají přístup do role <i>User</i>. Hodnota "?" povoluje
    /// přístup i nepřihlášeným uživatelům, hodnota "*" všem přihlášeným uživatelům. Jinak je testováno,
    /// jestli je <i>gwUser</i> v seznamu. Pokud není, je mu přístup do role <i>User</i> odepřen.
    /// </param>
    /// <param name="allowedAdministrators">
    /// Seznam administrátorů oddělených čárkou, kteří mají přístup do role <i>Administrator</i>. Tato role
    /// je přidělena pouze uživateli, který již má roli <i>User</i>. Hodnota "*" ji přiděluje všem takovým uživatelům.
    /// </param>
    public static IPrincipal AuthorizeUser(IIdentity gwUser, string allowedUsers, string allowedAdministrators)
    {
      // A missing identity is rejected outright; an unauthenticated one still passes and can gain
      // the User role only through "?".
      if (gwUser == null) throw new ArgumentNullException("gwUser");

      string[] sAllowedUsers          = SplitUserNames(allowedUsers);
      string[] sAllowedAdministrators = SplitUserNames(allowedAdministrators);
      List<string> roles              = new List<string>(); //empty role

      #region User role
      //Je povolen prístup pro unauthenticated?
      if (Array.IndexOf(sAllowedUsers, "?") >= 0)
        roles.Add(Role.User.ToString());

      //pokud není povolen unauthenticated, a jsou povoleni všichni authenticated?
      else if (gwUser.IsAuthenticated && Array.IndexOf(sAllowedUsers, "*") >= 0)
        roles.Add(Role.User.ToString());

      //pokud není povolen unauthenticated, a všichni authenticated, a je jmeno uživatele ve sloupci Users 
      else if (gwUser.IsAuthenticated && Array.FindIndex(sAllowedUsers, U => U.Equals(gwUser.Name, StringComparison.InvariantCultureIgnoreCase)) >= 0)
        roles.Add(Role.User.ToString());

      #endregion

      #region Administrator Role
      // Administrator is granted only on top of User, so a name listed only among administrators
      // gets no roles at all.
      if (roles.Count > 0)
      {
        // "*" here grants Administrator to every caller that holds User, including unauthenticated
        // ones admitted by "?".
        if (Array.IndexOf(sAllowedAdministrators, "*") >= 0)
          roles.Add(Role.Administrator.ToString());

        else if (Array.FindIndex(sAllowedAdministrators, U => U.Equals(gwUser.Name, StringComparison.InvariantCultureIgnoreCase)) >= 0)
          roles.Add(Role.Administrator.ToString());
      }
      #endregion

      // With no matching rule the principal carries an empty role array, so every IsInRole check
      // fails.
      return new GenericPrincipal(gwUser, roles.ToArray());
    }

    /// <summary>
    /// Tato metoda rozdělí string do pole definovaného separátorem ','.
    /// </summary>
    /// <param name="userNames">Vstupní string, jež se rozdělí do pole.</param>
    /// <returns>Pole obsahující uživatelská jména = rozdělené hodnoty.</returns>
    private static string[] SplitUserNames(string userNames)
    {
      string[] sUserNames;
      //vytvoření pole Users a odstranění prázdných položek
      if (!string.IsNullOrEmpty(userNames))
      {
        // Example: " a, ,b ,," becomes ["a", "b"]; whitespace-only entries survive the split and
        // are removed after trimming.
        sUserNames = userNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        sUserNames = Array.ConvertAll<string, string>(sUserNames, U => U.Trim());
        sUserNames = Array.FindAll<string>(sUserNames, U => !string.IsNullOrEmpty(U));
      }
      else
        sUserNames = new string[0];
      // Null or empty input yields an empty array, so nobody is matched and neither role is
      // granted.
      return sUserNames;
    }

    /// <summary>
    /// Returns the localized display name; values outside the known roles fall back to the enum
    /// name.
    /// </summary>
    public static string TranslateRole(Role role)
    {
      switch (role)
      {
        case Role.User:
          return ECommunicationServer.Properties.Resources.ROLE_USER;
        case Role.Administrator:
          return ECommunicationServer.Properties.Resources.ROLE_ADMINISTRATOR;
        default:
          return role.ToString();
      }
    }
  }
}
