/*
 * Provides a debug viewer for mob models driven by an immediate-mode GUI. Start delays loading the
 * configuration, and once it completes, OnGUI shows toggle panels. Those panels let the user pick
 * a mob by id or name, play or scrub its animation clips, inspect the mesh, and zoom or rotate the
 * model. Loaded models become children of modelPoint, and Update resets modelPoint's parent,
 * transform and layers whenever it has children and a parent. Unity log messages are captured so
 * the latest one is shown in a side panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;

public class MobResViewer : MonoBehaviour {

	public Transform modelPoint;

	private MobResourceConf.Info currLoading;
	private MobResourceConf.Info currModel;
	private SkinnedMeshRenderer currMeshRender;

	private String currAniClip;

	/// <summary>
	/// These names are both requested from the animation bundle and offered as play buttons, so
	/// each is looked up by name on the model's Animation.
	/// </summary>
	private readonly string[] ANI_CLIP_NAME = new string[]{ "idle1", "idle2", "run", "win", "death", "wound", "attack1", "attack2", "attack3" };

	private List<MobResourceConf.Info> mobResList = new List<MobResourceConf.Info>();
	private bool loadingComplete;

	/// <summary>
	/// Holds the filtered view drawn in the model list; with an empty search it is the same list
	/// object as mobResList.
	/// </summary>
	private List<MobResourceConf.Info> searchList;

	private string debugInfo;
	private Color debugCol;


	/// <summary>
	/// loadConfMan is run through DelayInvoke after the delay passed as 1f, and the log callback is
	/// registered at once.
	/// </summary>
	void Start () {
		OtherExMethod.DelayInvoke(this, ()=>{
			loadConfMan();
		},1f);

		Application.RegisterLogCallback(logCB);
		debugInfo = string.Empty;	
	}

	/// <summary>
	/// Runs every frame. When modelPoint has children and a parent, it clears the loading marker
	/// and the cached renderer, detaches modelPoint to the scene root, resets its transform, and
	/// sets it and each child to layer 0.
	/// </summary>
	void Update () {
		//是否卸载了模型
		if(modelPoint.transform.childCount > 0 && modelPoint.transform.parent != null){
			currLoading = null;
			debugInfo = string.Empty;

			modelPoint.parent = null;
			modelPoint.transform.Set().ResetPSR();
			modelPoint.gameObject.layer = 0;

			currMeshRender = null;

			modelPoint.transform.ChildForEach(m=>{
				m.gameObject.layer = 0;
			});
		}
	}

	//@用于编辑器模拟器环境
	private void loadConfMan(){		
		// The completion callback runs after the configuration coroutine finishes, and only then
		// is the resource server added and the GUI unlocked.
		StartCoroutine(Util.confMan.initialize(Util.srvMan.currentServerInfo.resURL,()=>{
			var mobRes = Util.confMan.mobResourceConf.getUniqueIdMap();		
			mobResList = mobRes.ValuesToList();
			//添加资源服
			Util.resMan.addResourceServer(Util.srvMan.currentServerInfo.resURL);

			// OnGUI draws nothing but a loading label until this is set.
			loadingComplete = true;
		}));
	}

	private void loadModel(MobResourceConf.Info mobRes){
		var mobResModel = Util.confMan.mobResourceConf.getInfoById(mobRes.id);
		
		currLoading = mobRes;
		
		// Moves the anchor far away before the old children are destroyed and the new model, clips
		// and audio are requested into modelPoint.
		modelPoint.transform.position = Vector3.one * 1000;//不然你会队员模型有影响		
		modelPoint.transform.ChildForEach(m=>{
			GameObject.Destroy(m.gameObject);
		});
		
		Util.resMan.loadResource("prefabs/characters/" + mobResModel.filename, mobResModel.objectName, typeof(MOLMob), 0, Util.onUIAvatarLoaded, modelPoint, "Small");			
				
		//带有各种动画的Clip
		//prefabs/animations/com.moe.animations.cike.unity3d
		Util.resMan.loadResource("prefabs/animations/" + mobResModel.animFilename, "idle1", typeof(AnimationClip), 0, Util.onUIAvatarAnimationLoaded, modelPoint, "Small");
		// Each clip is requested by name from the same animation bundle, and the loaded callback
		// receives modelPoint.
		for(int i=0;i<ANI_CLIP_NAME.Length;i++)Util.resMan.loadResource("prefabs/animations/" + mobResModel.animFilename, ANI_CLIP_NAME[i], typeof(AnimationClip), 0, Util.onUIAvatarAnimationLoaded, modelPoint, "Small");
		
		//带有语音的音频
		//prefabs/audios/com.moe.audios.cike.unity3d
		Util.resMan.loadResource("prefabs/audios/" + mobResModel.animFilename, mobResModel.animFilename.Replace(".unity3d",string.Empty), typeof(AudioClip), 0, Util.onUIAvatarAudioLoaded, modelPoint, "Small");
	}

	void OnGUI(){
		GHelper.Label("-----------MobResViewer1.0.0---------2014/5/4");
		
		// Returning here skips every panel, including the log panel at the end.
		if(!loadingComplete){
			GHelper.Label("Loading...");return;
		}

		if(GHelper.TogButton(0,"选择模型",Color.green)){
			//选择模型
			GHelper.BeginScrollView(0);
		
			var searchText = GHelper.TextField(0,"search: ");
			if(!String.IsNullOrEmpty(searchText)){
				searchList = new List<MobResourceConf.Info>(mobResList);
				// Matches are case-sensitive substring hits on either the id text or objectName.
				// For example, "12" keeps ids 12, 112 and 1203.
				searchList = searchList.Where(m=>m.id.ToString().IndexOf(searchText) > -1 || m.objectName.IndexOf(searchText) > -1).ToList();
			}else searchList = mobResList;

			for(int i=0;i<searchList.Count;i++){
				var sTitle = string.Format("{0}/{1}",searchList[i].objectName,searchList[i].id);
				// An entry that is loading or already selected can still be clicked, which clears
				// currAniClip and reselects it without reloading.
				bool isOn = true;
				if(currLoading == searchList[i]){
					sTitle = "Loading...";isOn = false;
				}
				if(currModel == searchList[i]){
					isOn = false;
				}
				
				if(GHelper.Button(sTitle,currModel == searchList[i] ? Color.red : GUI.color)){
					//动画名称
					currAniClip = string.Empty;
					
					currModel = searchList[i];
					
					if(isOn)loadModel(searchList[i]);
				}
			}
			
			GHelper.EndScrollView();		
		}		//end

		if(GHelper.TogButton(1,"播放动画",Color.green)){
			// Each clip button restarts the clip from time 0 at speed 1 and resets slider 1. It
			// also records the clip for the wrap and scrub controls below.
			for(int i=0;i<ANI_CLIP_NAME.Length;i++){
				if(GHelper.Button(ANI_CLIP_NAME[i])){
					//重置Slider0
					GHelper.ResetSliderValue(1);
					//恢复播放速度
					modelPoint.transform.ChildForEach(m=>{
						if(m.animation != null){
							m.animation[ANI_CLIP_NAME[i]].speed = 1f;
						}
					});
					//换复播放位置
					modelPoint.transform.ChildForEach(m=>{
						if(m.animation != null){
							m.animation[ANI_CLIP_NAME[i]].normalizedTime = 0f;
						}
					});
					//开始播放
					modelPoint.transform.ChildForEach(m=>{
						if(m.animation != null){
							m.animation.Play(ANI_CLIP_NAME[i]);
						}
					});
					
					currAniClip = ANI_CLIP_NAME[i];
				}
			}
		}
		
		if(!String.IsNullOrEmpty(currAniClip) && currModel != null){
			// The wrap and scrub controls appear only after a clip has been chosen for a selected
			// model.
			GHelper.BeginBMBlock(60);
			
			GHelper.BeginHorizontal();
			//循环播放
			if(GHelper.Button("循环wrap")){
				//重置Slider0
				GHelper.ResetSliderValue(1);
				//设置循环
				modelPoint.transform.ChildForEach(m=>{
					if(m.animation != null){
						m.animation[currAniClip].wrapMode = WrapMode.Loop;
					}
				});
				//恢复播放速度
				modelPoint.transform.ChildForEach(m=>{
					if(m.animation != null){
						m.animation[currAniClip].speed = 1f;
					}
				});
				//开始播放
				modelPoint.transform.ChildForEach(m=>{
					if(m.animation != null){
						m.animation.Play(currAniClip);
					}
				});
			}
			if(GHelper.Button("默认wrap")){
				//重置Slider0
				GHelper.ResetSliderValue(1);
				//设置循环
				modelPoint.transform.ChildForEach(m=>{
					if(m.animation != null){
						m.animation[currAniClip].wrapMode = WrapMode.Default;
					}
				});
				//恢复播放速度
				modelPoint.transform.ChildForEach(m=>{
					if(m.animation != null){
						m.animation[currAniClip].speed = 1f;
					}
				});
				//开始播放
				modelPoint.transform.ChildForEach(m=>{
					if(m.animation != null){
						m.animation.Play(currAniClip);
					}
				});
			}			
			GHelper.EndHorizontal();
			
			GHelper.EndBlock();
			
			//滑动片查看动画
			GHelper.BeginBMBlock(40);
			GHelper.Label("帧: " + GHelper.GetSliderValue(1));
			bool isChanged = false;
			//实际可见是[0.0..1.333333]
			float normalize = GHelper.HorSlider(1,out isChanged);
			// Scrubbing plays the clip, freezes it with speed 0, and then jumps to the slider's
			// normalized time, so the model holds that pose.
			if(isChanged){
				//开始播放
				modelPoint.transform.ChildForEach(m=>{
					if(m.animation != null){
						m.animation.Play(currAniClip);
					}
				});
				//强制暂停播放
				modelPoint.transform.ChildForEach(m=>{
					if(m.animation != null){
						m.animation[currAniClip].speed = 0;
					}
				});
				//换复播放位置
				modelPoint.transform.ChildForEach(m=>{
					if(m.animation != null){
						m.animation[currAniClip].normalizedTime = normalize;
					}
				});
			}
			GHelper.EndBlock();
		}
		
		if(GHelper.TogButton(2,"控制模型",Color.green)){
			//一直点击就是神奇啊
			if(currMeshRender == null){
				// The renderer is cached until Update clears it. If several children have one, the
				// last one visited wins.
				modelPoint.transform.ChildForEach(m=>{
					if(m.GetComponent<SkinnedMeshRenderer>() != null){
						currMeshRender = m.GetComponent<SkinnedMeshRenderer>();
					}
				});
			}

			if(currMeshRender != null){
				GHelper.BeginHorizontal();
				GHelper.Label("vertexs: " + currMeshRender.sharedMesh.vertexCount);
				// Mesh.triangles holds indices, three per triangle, so this count is three times
				// the triangle count.
				GHelper.Label("triangles: " + currMeshRender.sharedMesh.triangles.Length);
				GHelper.EndHorizontal();
				
				GHelper.Label("shader: " + currMeshRender.sharedMaterial.shader.name);
			}

			GHelper.BeginHorizontal();
			GHelper.Label("Zoom");
			// RepeatButton fires on every GUI pass while held, so the field of view changes by one
			// degree per pass. Lowering it zooms in.
			if(GHelper.RepeatButton("+")){
				Camera.main.fieldOfView--;
			}
			if(GHelper.RepeatButton("-")){
				Camera.main.fieldOfView++;
			}
			if(GHelper.RepeatButton("重置")){
				Camera.main.fieldOfView = 60;
			}
			GHelper.EndHorizontal();
			
			GHelper.BeginHorizontal();
			GHelper.Label("H");
			if(GHelper.RepeatButton("+")){
				// Rotate defaults to local space, so each step turns the model by one degree about
				// its own up axis.
				modelPoint.transform.Rotate(Vector3.up,1);
			}
			if(GHelper.RepeatButton("-")){
				modelPoint.transform.Rotate(Vector3.up,-1);
			}
			if(GHelper.RepeatButton("重置")){
				// AngleAxis with angle 0 is the identity, so each axis reset clears the whole
				// rotation, not just that axis.
				modelPoint.transform.rotation = Quaternion.AngleAxis(0,Vector3.up);
			}
			GHelper.EndHorizontal();
			
			GHelper.BeginHorizontal();
			GHelper.Label("P");
			if(GHelper.RepeatButton("+")){
				modelPoint.transform.Rotate(Vector3.left,1);
			}
			if(GHelper.RepeatButton("-")){
				modelPoint.transform.Rotate(Vector3.left,-1);
			}
			if(GHelper.RepeatButton("重置")){
				modelPoint.transform.rotation = Quaternion.AngleAxis(0,Vector3.left);
			}
			GHelper.EndHorizontal();
			
			GHelper.BeginHorizontal();
			GHelper.Label("B");
			if(GHelper.RepeatButton("+")){
				modelPoint.transform.Rotate(Vector3.forward,1);
			}
			if(GHelper.RepeatButton("-")){
				modelPoint.transform.Rotate(Vector3.forward,-1);
			}
			if(GHelper.RepeatButton("重置")){
				modelPoint.transform.rotation = Quaternion.AngleAxis(0,Vector3.forward);
			}
			GHelper.EndHorizontal();
			
			// Restores the default field of view of 60 and resets modelPoint's local transform in
			// a single click.
			if(GHelper.Button("重置")){
				Camera.main.fieldOfView = 60;
				modelPoint.transform.Set().ResetLocalPSR();
			}
			
		}

		GHelper.BeginRightBlock(2);
		GHelper.BeginScrollView(-1);
		GHelper.Label(debugInfo,debugCol);
		GHelper.EndScrollView();
		GHelper.EndBlock();
	}

	/// <summary>
	/// Only the latest message is kept. Errors show in red, exceptions in yellow, and every other
	/// type in white.
	/// </summary>
	private void logCB(string msg,string stackTrace,LogType type){
		debugInfo = msg;
		switch(type){
		case LogType.Error:
			debugCol = Color.red;
			break;
		case LogType.Exception:
			debugCol = Color.yellow;
			break;
		default:
			debugCol = Color.white;
			break;
		}
	}
	
}
