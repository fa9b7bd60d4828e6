/*
 * Plain data record for a login session: account type code, user id, email, password and token.
 */
using UnityEngine;

namespace Drasarel
{
    public class DatosSesion
    {
        public int tipo_cuenta; //0 = anónima, 1 = email, 2 = facebook, 3 = googleplus
        public string user_id;
        public string email;
        public string password;
        public string token;
        public DatosSesion()
        {
        }
    }
}
