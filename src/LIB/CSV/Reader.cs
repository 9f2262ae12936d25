/*
 * Loads a comma-separated text file into a matrix of Node cells, one list per non-empty line, and
 * serves typed reads by row and column. Read clears earlier data, turns carriage returns into
 * newlines, optionally drops the first line, splits lines and then fields with strtok, and keeps
 * only rows that produced cells. Clear disposes every Node before emptying the matrix, so reading
 * again or disposing releases all cells.
 */
using System;

namespace Mellavia.LIB.CSV
{
	public class Reader : libdef
	{
		vector<vector<Node>> m_NodeMatrix = new vector<vector<Node>>();

		public Reader()
		{
			Clear();
		}

		public void
			Dispose()
		{
			Clear();
		}

		public void
			Read( string filename,
					bool bEscLine1 = true )
		{
			Clear();
			int fileLength;
			CString pfile = LoadFile( filename, out fileLength );
			assert( pfile );
			assert( fileLength > 0 );
			// Turning \r into \n lets CRLF and CR-only files split on \n alone.
			pfile.String = pfile.String.Replace( '\r', '\n' );
			vector<string> non_null_string = new vector<string>();
			string p = "\n";
			int lineIndex = 0;
			string pnt = strtok( pfile.String, p );
			while( pnt != null )
			{
				// lineIndex counts returned tokens, so with bEscLine1 only the first token is
				// dropped.
				if( ++lineIndex >= 2
					|| !bEscLine1 )
				{
					non_null_string.push_back( pnt );
				}
				pnt = strtok( null, p );
			}
			for( vector<string>.iterator it = non_null_string.begin();
					it != non_null_string.end();
					++it )
			{
				if( strlen( it.Entity ) > 0 )
				{
					vector<Node> nodes;
					ReadLine( out nodes, it.Entity );
					// Rows without cells are not stored, so row indexes count only stored data
					// rows.
					if( !nodes.empty() )
					{
						m_NodeMatrix.push_back( nodes );
					}
				}
			}
			free( pfile );
		}

		public void
			Clear()
		{
			for( vector<vector<Node>>.iterator matrix = m_NodeMatrix.begin();
					matrix != m_NodeMatrix.end();
					++matrix )
			{
				for( vector<Node>.iterator node = matrix.Entity.begin();
						node != matrix.Entity.end();
						++node )
				{
					node.Entity.Dispose();
				}
			}
			m_NodeMatrix.clear();
		}

		public int
			GetNumRow()
		{
			return m_NodeMatrix.size();
		}

		public int
			GetNumColumn( int row )
		{
			assert( row < GetNumRow() );
			return m_NodeMatrix[row].size();
		}

		public int
			GetI( int row,
					int column )
		{
			return GetNode( row, column ).GetI();
		}

		public float
			GetF( int row,
					int column )
		{
			return GetNode( row, column ).GetF();
		}

		public string
			GetC( int row,
					int column )
		{
			return GetNode( row, column ).GetC();
		}

		Node
			GetNode( int row,
							int column )
		{
			assert( column < GetNumColumn( row ) );
			return m_NodeMatrix[row][column];
		}

		static void
			ReadLine( out vector<Node> nodes,
							string line )
		{
			string p = @",";
			nodes = new vector<Node>();
			string pnt = strtok( line, p );
			while( pnt != null )
			{
				Node node = Node.Create( pnt );
				nodes.push_back( node );
				pnt = strtok( null, p );
			}
		}
	}
}
