/*
 * Plays a sprite-sheet animation by setting the main texture's offset and scale to one cell of a
 * colCount by rowCount grid. Start shows the first cell, and each Update, while bPlay is set,
 * steps through frames by elapsed time.
 */
using UnityEngine;

[System.Serializable]
public class Animation2D : MonoBehaviour {

public int colCount = 4 ;
public int rowCount = 4 ;

public int rowNumber = 0 ;
public int colNumber = 0 ;
public int totalCells = 4 ;
public float fps = 0.5f ;
public Vector2 offset ;
public bool bPlay = true ;
public bool bLoop = true ;

// 用于计算动画门限
public int uFrameID ;
public float uElapseTime ;
public float fFrameElapseTime = 0.0f ;

public virtual void Start () {
	
Vector2 size = new Vector2 (1.0f/colCount,1.0f/rowCount);
int uIndex = 0 ;
int row = uIndex % colCount ;
int col = uIndex / colCount ;
// Texture v runs upward, so the top row sits at 1 - size.y; with a 4x4 grid, index 6 and zero
// colNumber and rowNumber, row 2 and col 1 give offset (0.5, 0.5).
offset = new Vector2( (row+colNumber)*size.x , 1.0f-size.y - (col+rowNumber)*size.y);
renderer.material.SetTextureOffset ("_MainTex", offset);
renderer.material.SetTextureScale  ("_MainTex", size);

}

public virtual void Update () {

	if( bPlay )SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
}

public virtual void SetSpriteAnimation( int colCount , int rowCount , int rowNumber , int colNumber , int totalCells , float fps  ) {

	int uIndex = (int)(Time.time * fps);
	// Loop through cells to aviod overflow
	uIndex = uIndex % totalCells ;
	uIndex = uFrameID % totalCells ;
	fFrameElapseTime += Time.deltaTime ;
	// fps acts as seconds per frame here, and any overshoot is carried into the next frame.
	if( fFrameElapseTime > fps )
	{
		fFrameElapseTime -= fps ;
		uFrameID += 1 ;
	}
	
	// size
	Vector2 size = new Vector2 (1.0f/colCount,1.0f/rowCount);
	// split
	int row = uIndex % colCount ;
	int col = uIndex / colCount ;
	// 1 line 4 , 2 line 5
	// 2 % 4 , 4 % 4 ,6 % 4 等于 2 
	// 2 / 4 = 0 , 4 / 4 =1  ,6 / 4 = 1 
	// offset
	offset = new Vector2( (row+colNumber)*size.x , 1.0f-size.y - (col+rowNumber)*size.y);

	
	// render
	renderer.material.SetTextureOffset ("_MainTex", offset);
	renderer.material.SetTextureScale  ("_MainTex", size);
	
	// A non-looping run ends at the last cell: the object is deactivated and uFrameID reset to 0.
	if( !bLoop && (uIndex >= totalCells-1))
	{
		bPlay = false;
		gameObject.SetActiveRecursively(false);
		uFrameID = 0;
	}
	
}
}
