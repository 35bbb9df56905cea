/*
 * Heyzap settings asset, loaded on the first read of Instance and then cached in a static field.
 * It also stores a studio choice and a flag for overriding the company studio.
 */
using UnityEngine;

public class HeyzapSettings : ScriptableObject {
    private static HeyzapSettings instance;

    public static HeyzapSettings Instance {
        get {
            if (instance == null) {
                instance = AdNetworkSettingsHelper.GetResourceInstance<HeyzapSettings>(
                    "_FPSProject/Scripts/Advertisements", "Resources", "HeyzapSettings", "asset");
            }

            return instance;
        }
    }

    public bool overrideCompanyStudio;
    public Studio studio;

    public enum Studio {A_PelnoRel, B_TalraNo, C_CyteVia, E_DalvoNex, F_MilaLix, G_ZaldeLor, J_VelroTo, M_BellaLor, N_ValviDor, P_RaltaNor}
}
