/*
 * Rebuilds the maze whenever GamePlay.doneV falls behind GamePlay.gameLevel, over two frames: the
 * first raises clearAllDone, and the next builds and brings doneV up to date. CreateMaze lays a
 * full grid of wall copies, GamePlay.width by GamePlay.height cells of tileSize units, then carves
 * it by a random depth-first walk from cell (0,0), so exactly one path joins any two cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class testT : MonoBehaviour {
	
	public static int tileSize = 10;
	public GameObject wall;
	public Room[,] rooms;
	private bool clearing;
	
	void Update () {
		
		if(GamePlay.doneV<GamePlay.gameLevel){
			
			if(clearing==false){
				GamePlay.clearAllDone = true;  //the old maze removes itself this frame
				clearing = true;
				}
			else{
				CreateMaze();
				clearing = false;
				GamePlay.doneV = GamePlay.gameLevel;
				}
		}
	}  //update
	
	public virtual void CreateMaze(){
		
		int w = GamePlay.width;
		int h = GamePlay.height;
		rooms = new Room[w,h];
		
		for(int x=0;x<w;x++)
		for(int z=0;z<h;z++){
			Room room = new Room();
			// Neighbouring rooms share one wall object: a room's rear is the front of the room
			// before it. With tileSize 10, room (1,2) has its front wall at x 10, z 25.
			room.rear = z>0 ? rooms[x,z-1].front : Wall(x*tileSize, z*tileSize-tileSize/2, 0);
			room.left = x>0 ? rooms[x-1,z].right : Wall(x*tileSize-tileSize/2, z*tileSize, 90);
			room.front = Wall(x*tileSize, z*tileSize+tileSize/2, 0);
			room.right = Wall(x*tileSize+tileSize/2, z*tileSize, 90);
			rooms[x,z] = room;
		}
		
		//depth-first walk from cell (0,0), knocking down the wall to each new cell
		int[] dx = {-1,1,0,0};
		int[] dz = {0,0,-1,1};
		bool[,] seen = new bool[w,h];
		Stack<int> path = new Stack<int>();
		seen[0,0] = true;
		path.Push(0);
		
		while(path.Count>0){
			// Cells are stored as x*h+z; with h = 5, cell (2,3) is 13, and 13/5 = 2, 13%5 = 3.
			int x = path.Peek()/h;
			int z = path.Peek()%h;
			List<int> next = new List<int>();
			for(int d=0;d<4;d++){
				int nx = x+dx[d];
				int nz = z+dz[d];
				if(nx>=0 && nx<w && nz>=0 && nz<h && seen[nx,nz]==false) next.Add(d);
			}
			if(next.Count==0){
				path.Pop();
				continue;
			}
			int dir = next[Random.Range(0,next.Count)];
			Room a = rooms[x,z];
			Room b = rooms[x+dx[dir],z+dz[dir]];
			// Directions 0 to 3 are -x, +x, -z and +z. Each step destroys the one wall the two
			// rooms share, so w*h-1 walls go in all.
			if(dir==0){ Destroy(a.left.gameObject); a.left = b.right = null; }
			if(dir==1){ Destroy(a.right.gameObject); a.right = b.left = null; }
			if(dir==2){ Destroy(a.rear.gameObject); a.rear = b.front = null; }
			if(dir==3){ Destroy(a.front.gameObject); a.front = b.rear = null; }
			seen[x+dx[dir],z+dz[dir]] = true;
			path.Push((x+dx[dir])*h+z+dz[dir]);
		}
	}
	
	Transform Wall(float x, float z, float turn){
		
		GameObject w = (GameObject)Instantiate(wall, new Vector3(x,0,z), Quaternion.Euler(0,turn,0));
		return w.transform;
	}
}
