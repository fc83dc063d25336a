using UnityEngine;
using System.Collections;
public class M00 : MonoBehaviour
{
    #region Scene_Methods
    public void M00_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_OnOpen_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_MedallionJohn(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_MedallionJohn_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    MAUSL.HotspotActionEnabled("MedallionJohn","Letter_OnOpen", MAUSL.CheckIncidentState("M00_Letter","WithoutSeal"),true);
    MAUSL.HotspotActionEnabled("Letter","MedallionJohn_OnOpen", MAUSL.CheckIncidentState("M00_Letter","WithoutSeal"),true);
    }
    public void M00_MedallionJohn_OnOpen_Enable_2(){// Automatically Generated Method - Do not Delete
if (MAUSL.GetActivatedTimes("Column_Triangle")==0){
if (MAUSL.GetActivatedTimes("MedallionJohn_Item")%2==1){
MAUSL.KeepPhrase(new int[]{2});
} else {
MAUSL.KeepPhrase(new int[]{4});
}
} else {
MAUSL.KeepPhrase(new int[]{6});
}
    }
    public void M00_MedallionJohn_OnOpen_Enable_4(){// Automatically Generated Method - Do not Delete
    }
    public void M00_MedallionJohn_OnOpen_Enable_6(){// Automatically Generated Method - Do not Delete
    }
    public void M00_MedallionJohn_OnOpen_Lamp_2(){// Automatically Generated Method - Do not Delete
if (MAUSL.CheckIncidentState("M00_Lamp","WithCover")){
MAUSL.KeepPhrase(new int[]{2});
} else {
MAUSL.SkipDialogPhrase(new int[]{2});
MAUSL.LockInputAndHideCursor();
MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
MAUSL.OverlapVideoInViewport("VM_MedallionLamp", MAUViewportManager.Instance.CurrentViewport, true, OnVM_MedallionLamp_Ends);
MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;
}
    }
    void OnVM_MedallionLamp_Ends(){
MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
MAUSL.SetIncident("M00_Lamp","WithMedallion",false);
MAUSL.SetIncident("M00_MedallionJohn","Lost",false);
MAUSL.SetProgressIncident("MP_MultipleMedallionBaseLamp");
MAUSL.CloseLastViewport();
MAUSL.UnlockInputAndShowCursor();
    }
    public void M00_MedallionJohn_OnOpen_Laser_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_MedallionJohn_OnOpen_Letter_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_MedallionJohn_OnOpen_Letter_4(){// Automatically Generated Method - Do not Delete
    }
    public void M00_MedallionJohn_OnOpen_Canteen_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Laser(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Laser_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Laser_OnOpen_Enable_2(){// Automatically Generated Method - Do not Delete
if (MAUSL.Item_GetUsedTimesWith("Laser","LeftSkeleton_Head",false)==0 && MAUSL.Item_GetUsedTimesWith("Laser","RightSkeleton_Head",false)==0){
MAUSL.KeepPhrase(new int[]{2});
} else {
MAUSL.KeepPhrase(new int[]{4});
}
    }
    public void M00_Laser_OnOpen_Enable_4(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Laser_OnOpen_LampLetterLighterCanteenTorchIceAxeRopeCatacombsMedallionJohn_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Laser_OnOpen_MedallionJohn_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","MedallionJohn","OnOpen","Laser");
    }
    public void M00_Lighter(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Lighter_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Lighter_OnOpen_Enable_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Lighter_OnOpen_Canteen_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Lighter_OnOpen_Torch_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Lighter_OnOpen_Letter_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("M03","Torch1","OnOpen","Letter");
    }
    public void M00_Lighter_OnOpen_Laser_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","Laser","OnOpen","Lamp|Letter|Lighter|Canteen|Torch|IceAxe|RopeCatacombs");
    }
    public void M00_Canteen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Canteen_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Canteen_OnOpen_Enable_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Canteen_OnOpen_Torch_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Canteen_OnOpen_MedallionJohn_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","MedallionJohn","OnOpen","Canteen");
    }
    public void M00_Canteen_OnOpen_Laser_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","Laser","OnOpen","Lamp|Letter|Lighter|Canteen|Torch|IceAxe|RopeCatacombs|MedallionJohn");
    }
    public void M00_Canteen_OnOpen_Lighter_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","Lighter","OnOpen","Canteen");
    }
    public void M00_RopeCatacombs(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_RopeCatacombs_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_RopeCatacombs_OnOpen_Enable_2(){// Automatically Generated Method - Do not Delete
if (MAUSL.GetActivatedTimes("RopeCatacombs_Item")>1){
MAUSL.KeepPhrase(new int[]{2+(Random.Range(0,2)*2)});
}
    }
    public void M00_RopeCatacombs_OnOpen_Enable_4(){// Automatically Generated Method - Do not Delete
    }
    public void M00_RopeCatacombs_OnOpen_Medallion_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Bar(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Bar_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Bar_OnOpen_Enable_2(){// Automatically Generated Method - Do not Delete
if (MAUSL.CheckIncidentState("M02_FenceOpened","False")){
MAUSL.KeepPhrase(new int[]{2});
} else {
MAUSL.KeepPhrase(new int[]{4});
}
    }
    public void M00_Bar_OnOpen_Enable_4(){// Automatically Generated Method - Do not Delete
    }
    public void M00_IceAxe(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_IceAxe_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_IceAxe_OnOpen_Enable_2(){// Automatically Generated Method - Do not Delete
if ((MAUSL.GetActivatedTimes("IceAxe_Item")+1)%2==0){
if (MAUSL.CheckIncidentState("M02_FloorLaserPoint1_Status","Hidden") && MAUSL.CheckIncidentState("M02_FloorLaserPoint2_Status","Hidden")){
MAUSL.KeepPhrase(new int[]{2});
} else if (MAUSL.CheckIncidentState("M00_Iceaxe_TimesAfterFloorLaserPoint","First")){
MAUSL.KeepPhrase(new int[]{2,4});
MAUSL.SetIncident("M00_Iceaxe_TimesAfterFloorLaserPoint","Next",false);
} else {
MAUSL.KeepPhrase(new int[]{2});
}
} else {
MAUSL.KeepPhrase(new int[]{6});
}
    }
    public void M00_IceAxe_OnOpen_Enable_4(){// Automatically Generated Method - Do not Delete
    }
    public void M00_IceAxe_OnOpen_Enable_6(){// Automatically Generated Method - Do not Delete
    }
    public void M00_IceAxe_OnOpen_Lamp_2(){// Automatically Generated Method - Do not Delete
if (MAUSL.CheckIncidentState("M00_Lamp","WithCover")){
MAUSL.SkipDialogPhrase(new int[]{2});
MAUSL.LockInputAndHideCursor();
MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
MAUSL.OverlapVideoInViewport("VM_RemoveLampCover", MAUViewportManager.Instance.CurrentViewport, true, OnVM_RemoveLampCover_Ends);
MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;
} else {
MAUSL.KeepPhrase(new int[]{2});
}
    }
    void OnVM_RemoveLampCover_Ends(){
MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
MAUSL.SetIncident("M00_Lamp","WithoutCover",false);
MAUSL.SetProgressIncident("MP_MultipleIceAxeBaseLamp");
MAUSL.CloseLastViewport();
MAUSL.UnlockInputAndShowCursor();
    }
    public void M00_IceAxe_OnOpen_Laser_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","Laser","OnOpen","Lamp|Letter|Lighter|Canteen|Torch|IceAxe|RopeCatacombs|MedallionJohn");
    }
    public void M00_Lamp(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Lamp_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
if (MAUSL.CheckIncidentState("M00_Lamp","WithCover")){
MAUSL.EnableHotspot("Lamp_Cover_Item");
MAUSL.EnableGameObject("Lamp_Cover_GO");
MAUSL.DisableGameObject("MedallionJohn_GO", true);
} else	if (MAUSL.CheckIncidentState("M00_Lamp","WithoutCover")){
MAUSL.DisableHotspot("Lamp_Cover_Item");
MAUSL.DisableGameObject("Lamp_Cover_GO", true);
MAUSL.DisableGameObject("MedallionJohn_GO", true);
} else	if (MAUSL.CheckIncidentState("M00_Lamp","WithMedallion")){
MAUSL.DisableHotspot("Lamp_Cover_Item");
MAUSL.DisableGameObject("Lamp_Cover_GO", true);
MAUSL.EnableGameObject("MedallionJohn_GO");
}
    }
    public void M00_Lamp_OnOpen_Enable_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Lamp_OnOpen_Enable_4(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Lamp_OnOpen_MedallionJohn_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","MedallionJohn","OnOpen","Lamp");
    }
    public void M00_Lamp_OnOpen_Laser_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","Laser","OnOpen","Lamp|Letter|Lighter|Canteen|Torch|IceAxe|RopeCatacombs|MedallionJohn");
    }
    public void M00_Lamp_OnOpen_IceAxe_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","IceAxe","OnOpen","Lamp");
    }
    public void M00_Lamp_Cover(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Lamp_Cover_Enable_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Lamp_Cover_MedallionJohn_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","MedallionJohn","OnOpen","Lamp");
    }
    public void M00_Lamp_Cover_IceAxe_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","IceAxe","OnOpen","Lamp");
    }
    public void M00_Torch(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Torch_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Torch_OnOpen_Enable_2(){// Automatically Generated Method - Do not Delete
if (MAUSL.GetActivatedTimes("Torch_Item")>1){
MAUSL.KeepPhrase(new int[]{2});
}
    }
    public void M00_Torch_OnOpen_Enable_4(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Torch_OnOpen_Lighter_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","Lighter","OnOpen","Torch");
    }
    public void M00_Torch_OnOpen_Canteen_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","Canteen","OnOpen","Torch");
    }
    public void M00_Torch_OnOpen_Laser_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","Laser","OnOpen","Lamp|Letter|Lighter|Canteen|Torch|IceAxe|RopeCatacombs|MedallionJohn");
    }
    public void M00_Letter(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_Letter_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
MAUSL.HotspotActionEnabled("MedallionJohn","Letter_OnOpen", MAUSL.CheckIncidentState("M00_Letter","WithoutSeal"),true);
MAUSL.HotspotActionEnabled("Letter","MedallionJohn_OnOpen", MAUSL.CheckIncidentState("M00_Letter","WithoutSeal"),true);
    }
    public void M00_Letter_OnOpen_Enable_90(){// Automatically Generated Method - Do not Delete
    }
    public void M00_Letter_OnOpen_MedallionJohn_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","MedallionJohn","OnOpen","Letter",new int[]{2,4});
    }
    public void M00_Letter_OnOpen_Laser_90(){// Automatically Generated Method - Do not Delete
MAUSL.PlayRows("Item","Laser","OnOpen","Lamp|Letter|Lighter|Canteen|Torch|IceAxe|RopeCatacombs|MedallionJohn");
    }
    public void M00_Letter_Seal(){// Automatically Generated Row -1 Method - Do not delete
    }	
    IEnumerator _LetterSealDissapear(){
MAUSL.LockInputAndHideCursor();
GameObject sealGO = MAUWorld.Instance.InventoryViewer.CurrentItem.transform.GetChild(0).FindChild("Seal_GO").gameObject;
if (sealGO!=null && sealGO.activeInHierarchy) {
TweenAlpha myTween = TweenAlpha.Begin (sealGO,1.5f,0f);
while (myTween.enabled)
yield return null;
}
MAUWorld.Instance.Veil.FadeOut(0.3f, 0f);
MAUSL.CloseAllViewports();
yield return new WaitForSeconds(0.5f);
MAUSL.SetIncident("M00_Letter","WithoutSeal",false);
MAUInventoryManager.Instance.CurrentInventory.Show(false, 0f);
yield return new WaitForSeconds(0.3f);
yield return StartCoroutine(MAUSL.ShowVideoFullScreen_Coroutine("VM_JohnReadsLetter", true));
MAUWorld.Instance.Veil.FadeIn(0.3f);
MAUSL.UnlockInputAndShowCursor();
    }
    public void M00_Letter_Seal_Enable_90(){// Automatically Generated Method - Do not Delete
StartCoroutine(_LetterSealDissapear());
    }
    public void M00_InfoBottom(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_InfoBottom_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_InfoBottom_OnOpen_Enable_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_InfoBottom_OnOpen_InfoClimbing_2(){// Automatically Generated Method - Do not Delete
    }
    public void M00_InfoClimbing(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_InfoClimbing_OnOpen(){// Automatically Generated Row -1 Method - Do not delete
    }	
    public void M00_InfoClimbing_OnOpen_Enable_2(){// Automatically Generated Method - Do not Delete
MAUWorld.Instance.UIController.ViewportUI.HotspotsController.Hide();
MAUSL.OverlapVideoInViewport("VM_TorchWellSmall", MAUViewportManager.Instance.CurrentViewport, true, On_Video_Ends);
MAUViewportManager.Instance.AvoidCloseViewportWithClick = true;
    }
    public void M00_InfoClimbing_OnOpen_InfoBottom_90(){// Automatically Generated Method - Do not Delete

    }
	void On_Video_Ends(){
MAUViewportManager.Instance.AvoidCloseViewportWithClick = false;
	}
	
	#endregion
}
