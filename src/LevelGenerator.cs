/*
 * Builds a random level from editor marker objects found by tag. Each block marker gets a Block
 * with a chance of two in three. Then one collector marker and one generator marker are picked at
 * random to receive a Collector_W and a Generator.
 */
using UnityEngine;

[System.Serializable]
public class LevelGenerator : MonoBehaviour {

	public GameObject[] GeneratorGizmos;
	public GameObject[] CollectorGizmos;
	public GameObject[] BlockGizmos;

	public int rnd;
	public Transform Block;
	public Transform Generator;
	public Transform Collector;
	
	public virtual void  Start () {
		BlockGizmos = GameObject.FindGameObjectsWithTag("BlockGizmo");
		CollectorGizmos = GameObject.FindGameObjectsWithTag("CollectorGizmo");
		GeneratorGizmos = GameObject.FindGameObjectsWithTag("GeneratorGizmo");
		
		foreach(var Bgizmo in BlockGizmos){
			 // Range(0,3) gives 0, 1 or 2. Both 0 and 1 place a block, so about two thirds of the
			 // markers get one.
			 rnd = Random.Range(0, 3);
			 if(rnd == 1 || rnd == 0){
				var NewBlock = Instantiate(Block, Bgizmo.transform.position, Quaternion.identity);
				NewBlock.name = "Block";
			 }
		};
		// At least one CollectorGizmo must exist, or indexing the empty array throws.
		rnd = Random.Range(0, CollectorGizmos.Length);
		GameObject Cgizmo = CollectorGizmos[rnd];
		var NewCollector = Instantiate(Collector, Cgizmo.transform.position, Quaternion.identity);
		NewCollector.name = "Collector_W";
		
		
		rnd = Random.Range(0, GeneratorGizmos.Length);
		GameObject Ggizmo = GeneratorGizmos[rnd];
		var NewGen = Instantiate(Generator, Ggizmo.transform.position, Quaternion.identity);
		NewGen.name = "Generator";
	}
}
