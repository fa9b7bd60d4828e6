/*
 * Plain record linking a team id to a storage reference string.
 */
using Firebase.Database;
using UnityEngine;

public class FotoPerfil
{
    public string id_equipo;
    public string storage_ref;

    public FotoPerfil()
    {
    }
}
