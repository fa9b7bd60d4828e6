/*
 * Wraps Firebase Authentication as a MonoBehaviour whose results are read by polling, not through
 * callbacks. The registration, login, update, link and delete methods each reset
 * operacion_completa to false and codigo_operacion to ERROR, then start a Firebase task. That
 * task's continuation sets CORRECTA only on success and marks the operation complete on every
 * path, so callers poll OperacionCompleta and then read CodigoOperacion. Iniciar must run before
 * any method that uses autorizacion. Methods acting on the current account need user_actual from
 * an earlier successful sign-in.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

using Firebase;
using Firebase.Auth;

namespace Drasarel
{
    public class UsuariosFirebase : MonoBehaviour
    {
        /// <summary>
        /// ERROR is both the starting value and the result of any failure; CORRECTA is set only
        /// inside a successful continuation.
        /// </summary>
        [HideInInspector]
        public enum Estados { ERROR, CORRECTA };

        /// <summary>
        /// Null until Iniciar runs; SiUsuariosFirebasePreparado reports exactly this.
        /// </summary>
        FirebaseAuth autorizacion;
        /// <summary>
        /// Filled by sign-in continuations and cleared by Logout or a successful EliminarCuenta;
        /// ActualizarCuentaFacebook, TransformarCuentaInvitadoAEmail, EliminarCuenta and
        /// VerificarEmail dereference it, so they require a prior sign-in.
        /// </summary>
        FirebaseUser user_actual;
        string user_id;
        /// <summary>
        /// Only LoginPorEmail and TransformarCuentaInvitadoAEmail fill these two, so after any
        /// other sign-in DameUserEmail and DameUserPassword still return null.
        /// </summary>
        string user_email;
        string user_password;
        /// <summary>
        /// Read together with operacion_completa: codigo_operacion is final only once
        /// operacion_completa has turned true.
        /// </summary>
        Estados codigo_operacion;
        bool operacion_completa;

        /// <summary>
        /// Código del usuario que el partido tutorial consulta para dar el premio.
        /// </summary>
        public int user_code;

        /// <summary>
        /// Start does not call this, so the owner must call it before any sign-in, or those methods
        /// dereference a null autorizacion.
        /// </summary>
        public void Iniciar()
        {
            autorizacion = FirebaseAuth.DefaultInstance;
        }
        /// <summary>
        /// Unity calls Start once before the first frame; it puts status to not complete with ERROR
        /// and clears the cached credentials.
        /// </summary>
        void Start()
        {
            user_id = null;
            user_email = null;
            user_password = null;
            operacion_completa = false;
            codigo_operacion = Estados.ERROR;
        }
        public string DameUserId()
        {
            return user_id;
        }

        public bool OperacionCompleta()
        {
            return operacion_completa;
        }
        public Estados CodigoOperacion()
        {
            return codigo_operacion;
        }
        public bool SiUsuariosFirebasePreparado()
        {
            return (autorizacion != null);
        }

        /// <summary>
        /// Typical use: call, poll OperacionCompleta until true, then read CodigoOperacion; a
        /// cancelled task and a faulted task both end as ERROR with no distinction.
        /// </summary>
        public void RegistrarCuentaInvitado()
        {
            operacion_completa = false;
            codigo_operacion = Estados.ERROR;
            autorizacion.SignInAnonymouslyAsync().ContinueWith(task =>
            {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }

                if (task.IsFaulted)
                {
                    operacion_completa = true;

                    return;
                }


                if (task.IsCompleted)
                {
                    // Result is read only after ruling out cancellation and fault, cases in which
                    // reading Result would throw.
                    user_actual = task.Result;
                    user_id = user_actual.UserId;
                    codigo_operacion = Estados.CORRECTA;
                    operacion_completa = true;
                }
                else
                    operacion_completa = true;
            });
        }

        /// <summary>
        /// On success the continuation caches the new user and its id, but not the email or
        /// password, unlike LoginPorEmail.
        /// </summary>
        public void RegistrarCuentaEmail(string email, string password)
        {
            operacion_completa = false;
            codigo_operacion = Estados.ERROR;
            
            
            autorizacion.CreateUserWithEmailAndPasswordAsync(email, password).ContinueWith(task =>
            {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }


                if (task.IsCompleted)
                {
                    user_actual = task.Result;
                    user_id = user_actual.UserId;
                    codigo_operacion = Estados.CORRECTA;
                    operacion_completa = true;
                }
                else
                    operacion_completa = true;
            });
        }
        public void LoginPorTokenFacebook(string token_fb)
        {
            operacion_completa = false;
            codigo_operacion = Estados.ERROR;

            // The Facebook access token is wrapped unchanged into a Firebase credential before
            // signing in.
            Firebase.Auth.Credential credencial = Firebase.Auth.FacebookAuthProvider.GetCredential(token_fb);

            autorizacion.SignInWithCredentialAsync(credencial).ContinueWith(task =>
            {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }


                if (task.IsCompleted)
                {
                    user_actual = task.Result;
                    user_id = user_actual.UserId;
                    codigo_operacion = Estados.CORRECTA;
                    operacion_completa = true;
                }
                else
                    operacion_completa = true;
            });
        }
        public void LoginPorEmail(string email, string password)
        {
            operacion_completa = false;
            codigo_operacion = Estados.ERROR;
            autorizacion.SignInWithEmailAndPasswordAsync(email, password).ContinueWith(task =>
            {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }


                if (task.IsCompleted)
                {
                    user_actual = task.Result;
                    user_id = user_actual.UserId;
                    // Successful email login caches the credentials so DameUserEmail and
                    // DameUserPassword can return them later.
                    user_email = email;
                    user_password = password;
                    codigo_operacion = Estados.CORRECTA;
                    operacion_completa = true;
                }
                else
                    operacion_completa = true;
            });
        }
        public void LoginPorEmailVerificado(string email, string password)
        {
            operacion_completa = false;
            codigo_operacion = Estados.ERROR;


            autorizacion.SignInWithEmailAndPasswordAsync(email, password).ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }


                if (task.IsCompleted)
                {
                    // user_actual is stored before the verification check, so it holds the
                    // signed-in user even when the operation ends as ERROR.
                    user_actual = task.Result;

                    // Reloading refreshes the user's profile before IsEmailVerified is read; only
                    // a verified email sets user_id and CORRECTA, otherwise the operation
                    // completes as ERROR.
                    user_actual.ReloadAsync().ContinueWith(reload => {
                    if (user_actual.IsEmailVerified)
                    {
                        user_id = user_actual.UserId;
                       
                        codigo_operacion = Estados.CORRECTA;
                        operacion_completa = true;
                    }else
                            operacion_completa = true;
                    });
                }
                else
                    operacion_completa = true;
            });
        }
        /// <summary>
        /// Changes the email of the signed-in user only; user_email is not updated here.
        /// </summary>
        public void ActualizarCuentaFacebook(string email)
        {
            operacion_completa = false;
            codigo_operacion = Estados.ERROR;

            user_actual.UpdateEmailAsync(email).ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }


                if (task.IsCompleted)
                {
                    codigo_operacion = Estados.CORRECTA;
                    operacion_completa = true;
                }
                else
                    operacion_completa = true;
            });
        }

        public string DameUserEmail()
        {
            return user_email;
        }
        public string DameUserPassword()
        {
            return user_password;
        }

        /// <summary>
        /// Converts the current guest account into an email account; user_id and user_actual must
        /// come from a prior sign-in such as RegistrarCuentaInvitado.
        /// </summary>
        public void TransformarCuentaInvitadoAEmail(){
            operacion_completa = false;
            codigo_operacion = Estados.ERROR;
            
                
            // The address is derived from user_id plus a fixed domain, and both values are cached
            // before linking, so they stay set even if a later step fails.
            user_email = user_id + "@players.example";
            user_password = GenerarPassword();

            Firebase.Auth.Credential credencial = Firebase.Auth.EmailAuthProvider.GetCredential(user_email, user_password);

            user_actual.LinkWithCredentialAsync(credencial).ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }


                if (task.IsCompleted)
                {
                    user_actual = task.Result;
                    user_id = user_actual.UserId;
                    // Steps run as a chain (link, then UpdatePasswordAsync, then
                    // UpdateEmailAsync), each starting only after the previous one succeeded; a
                    // failure at any step ends as ERROR even if earlier steps were already
                    // applied, and only the last step's success sets CORRECTA.
                    user_actual.UpdatePasswordAsync(user_password).ContinueWith(task2 => {
                        if (task2.IsCanceled)
                        {
                            operacion_completa = true;
                            return;
                        }
                        if (task2.IsFaulted)
                        {
                            operacion_completa = true;
                            return;
                        }


                        if (task2.IsCompleted)
                        {

                            user_actual.UpdateEmailAsync(user_email).ContinueWith(task3 => {
                                if (task3.IsCanceled)
                                {
                                    operacion_completa = true;
                                    return;
                                }
                                if (task3.IsFaulted)
                                {
                                    operacion_completa = true;
                                    return;
                                }


                                if (task3.IsCompleted)
                                {
                                    codigo_operacion = Estados.CORRECTA;
                                    operacion_completa = true;
                                }
                                else
                                    operacion_completa = true;
                            });
                        }
                        else
                            operacion_completa = true;
                    });
                }else
                    operacion_completa = true;

            });
                
                     
        }
        private static string GenerarPassword()
        {
            // 32 random bytes form 10 full 3-byte groups plus 2 leftover bytes, so Base64 yields
            // 11 four-character blocks: a 44-character string ending in one '='.
            byte[] bytes = new byte[32];
            RandomNumberGenerator.Create().GetBytes(bytes);
            return Convert.ToBase64String(bytes);
        }
        /// <summary>
        /// Signs out only if Iniciar has run; clears the user and its id but leaves user_email,
        /// user_password and the status flags as they were.
        /// </summary>
        public void Logout()
        {
            if (autorizacion != null)
                autorizacion.SignOut();
            user_actual = null;
            user_id = null;
        }

        /// <summary>
        /// Deletes the signed-in account; on success the user and id are cleared as in Logout.
        /// </summary>
        public void EliminarCuenta()
        {
            operacion_completa = false;
            codigo_operacion = Estados.ERROR;
            user_actual.DeleteAsync().ContinueWith(task =>
            {
                // One condition covers both cancellation and fault; operacion_completa is set
                // afterwards on every path.
                if (!task.IsCanceled && !task.IsFaulted)
                {
                    user_actual = null;
                    user_id = null;
                    codigo_operacion = Estados.CORRECTA;
                }
                operacion_completa = true;
            });
        }

        /// <summary>
        /// The returned task is not observed and the status flags are left untouched, so callers
        /// get no signal of success or failure.
        /// </summary>
        public void VerificarEmail()
        {
            user_actual.SendEmailVerificationAsync(); 
        }


        /// <summary>
        /// Returns the cached FirebaseUser, which is null before any sign-in and after Logout or a
        /// successful EliminarCuenta.
        /// </summary>
        public FirebaseUser DameUser()
        {
            return user_actual;
        }

        /// <summary>
        /// Needs only autorizacion, not a signed-in user; the continuation is empty and the status
        /// flags are not reset or set, so the outcome is never reported.
        /// </summary>
        public void RestrablecerPassword(string email)
        {
            autorizacion.SendPasswordResetEmailAsync(email).ContinueWith(task => { 
                
            });
        }
    }
}
